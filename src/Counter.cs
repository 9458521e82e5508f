/// <summary>
/// Keeps named integer counters, each bounded by a fixed maximum, as static instances shared by the
/// whole program. Each static field is created once with a starting value and a ceiling, and the
/// matching property returns that same instance. Callers read or change a counter through
/// CurrentValue, whose setter keeps every assigned value between zero and MaxValue.
/// </summary>
public class Counter
{
    /// <summary>
    /// The ceiling caps rather than wraps, so assigning 25201 or more leaves the value at 25200.
    /// </summary>
    private static Counter m_FrameCounter = new Counter(1, 25200);
    public static Counter FrameCounter
    {
        get { return m_FrameCounter; }
    }

    private static Counter m_Life = new Counter(3, 10);
    public static Counter Life
    {
        get { return m_Life; }
    }

    private static Counter m_Health = new Counter(10, 10);
    public static Counter Health
    {
        get { return m_Health; }
    }

    private static Counter m_Money = new Counter(0, 10000);
    public static Counter Money
    {
        get { return m_Money; }
    }

    private static Counter m_SelectedInventory = new Counter(0, 8);
    public static Counter SelectedInventory
    {
        get { return m_SelectedInventory; }
    }

    private static Counter m_BotRange = new Counter(500, 10000);
    public static Counter BotRange
    {
        get { return m_BotRange; }
    }

    /// <summary>
    /// With a maximum of 1, this counter can only be set to 0 or 1.
    /// </summary>
    private static Counter m_CanAccessInventory = new Counter(1, 1);
    public static Counter CanAccessInventory
    {
        get { return m_CanAccessInventory; }
    }

    private static Counter m_Bombs = new Counter(0, 5);
    public static Counter Bombs
    {
        get { return m_Bombs; }
    }

    private static Counter m_BotEnergySources = new Counter(0, 100);
    public static Counter BotEnergySources
    {
        get { return m_BotEnergySources; }
    }

    private static Counter m_ThrowableTorches = new Counter(0, 5);
    public static Counter ThrowableTorches
    {
        get { return m_ThrowableTorches; }
    }

    private static Counter m_SaveSlot1 = new Counter(0, 1);
    public static Counter SaveSlot1
    {
        get { return m_SaveSlot1; }
    }

    private static Counter m_SaveSlot2 = new Counter(0, 1);
    public static Counter SaveSlot2
    {
        get { return m_SaveSlot2; }
    }

    private static Counter m_SaveSlot3 = new Counter(0, 1);
    public static Counter SaveSlot3
    {
        get { return m_SaveSlot3; }
    }

    private static Counter m_CurrentSlot = new Counter(0, 3);
    public static Counter CurrentSlot
    {
        get { return m_CurrentSlot; }
    }

    private static Counter m_SaveLoadDelete = new Counter(0, 2);
    public static Counter SaveLoadDelete
    {
        get { return m_SaveLoadDelete; }
    }

    private static Counter m_GlobalAction = new Counter(0, 5);
    public static Counter GlobalAction
    {
        get { return m_GlobalAction; }
    }

    /// <summary>
    /// Both arguments are stored as given, with no check, so only later assignments through
    /// CurrentValue are kept between zero and the maximum.
    /// </summary>
    public Counter(int nValue, int nMax)
    {
        m_nValue = nValue;
        m_nMax = nMax;
    }

    public int CurrentValue
    {
        get { return m_nValue; }

        set
        {
            // The maximum is checked first, then zero. For example, Health has a maximum of 10, so
            // assigning 15 stores 10, assigning -3 stores 0, and assigning 7 stores 7.
            if (value > m_nMax)
                m_nValue = m_nMax;
            else if (value < 0)
                m_nValue = 0;
            else
                m_nValue = value;
        }
    }

    /// <summary>
    /// There is no setter, so the ceiling stays as set by the constructor.
    /// </summary>
    public int MaxValue
    {
        get { return m_nMax; }
    }

    private int m_nValue;
    private int m_nMax;
}
