/*
 * Builds five fixed tile tables once, in the static constructor, and exposes them as shared
 * instances: two 11×15 text sets and three 32×32 sets. In each table a tile's position in the
 * array is its code, so callers fetch tiles by number through the indexer and use TileCount as the
 * bound. Every entry is the shared EmptyTile.Value, a SimpleTile naming one or more frame numbers
 * with an optional category membership, or an AnimTile built from a Counter and a list of
 * TileFrame entries. GetFrameset links a table to images by passing its frameset name and a
 * Display to Frameset.GetFrameset. Serialization records only which of the five shared tables an
 * instance is, under the type TilesetRef, and never the tile arrays.
 */
using System;
using System.Collections;
using System.Linq;

namespace CleanGame
{
    /// <summary>
    /// Marked serializable but implements ISerializable, so the formatter calls GetObjectData
    /// instead of writing the fields; none of the private fields below reach the stream.
    /// </summary>
    [Serializable]
    public class Tileset : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Tile table for this set, where a tile's code is its position. It is set once by the
        /// private constructor and never replaced, so every lookup and TileCount see the array
        /// built in the static constructor.
        /// </summary>
        private TileBase[] m_arTiles;
        /// <summary>
        /// Pixel size of one tile: 11 by 15 for both text sets, 32 by 32 for the other three.
        /// </summary>
        private short m_nTileWidth;
        private short m_nTileHeight;
        /// <summary>
        /// Name handed to Frameset.GetFrameset. The table itself holds no image data, so this name
        /// is the only link from its codes to images.
        /// </summary>
        private String m_strFrameset;

        /// <summary>
        /// The five shared tables, assigned only in the static constructor and returned by the
        /// matching properties. GetObjectData compares against these same instances to choose the
        /// number it writes.
        /// </summary>
        private static Tileset m_CoolText;
        private static Tileset m_FireText;
        private static Tileset m_MainTiles;
        private static Tileset m_WorldMapTiles;
        private static Tileset m_UsableInventory;

        /// <summary>
        /// Runs once, before any static property is first read; the private constructor leaves no
        /// other way in. Each table is assembled by appending tiles to a fresh ArrayList in code
        /// order and copying it to a TileBase[]. If any step throws, the runtime wraps the error in
        /// a TypeInitializationException and the type stays unusable.
        /// </summary>
        static Tileset()
        {
            // The position of each Add is the code callers pass to the indexer. Inserting or
            // removing an entry shifts every later code in that set. For example, deleting the
            // tile at CoolText code 10 would make code 11 return what is now code 12.
            ArrayList tiletemp = new ArrayList();
            // Code 0 is the shared EmptyTile.Value in CoolText, FireText, MainTiles and
            // WorldMapTiles. UsableInventory is the exception: its code 0 is drawn.
            tiletemp.Add(EmptyTile.Value); //0
            
            // Codes 1 to 3 have identical TileFrame lists and differ only in the Counter they
            // read: SaveSlot1, SaveSlot2 or SaveSlot3. Each has two entries, with first arguments
            // 1 and 2. The first entry lists five frame numbers and the second lists four.
            tiletemp.Add(new AnimTile(Counter.SaveSlot1,new TileFrame(1,69,129,130,131,132),new TileFrame(2,70,133,134,135)));
            tiletemp.Add(new AnimTile(Counter.SaveSlot2, new TileFrame(1, 69, 129, 130, 131, 132), new TileFrame(2, 70, 133, 134, 135)));
            tiletemp.Add(new AnimTile(Counter.SaveSlot3, new TileFrame(1, 69, 129, 130, 131, 132), new TileFrame(2, 70, 133, 134, 135)));
            // Codes 4 to 7 all read Counter.CurrentSlot, and each has four TileFrame entries with
            // first arguments 1 to 4. In each tile exactly one entry uses frame 136 and the others
            // use 137. Code 4 places 136 at first argument 1, code 5 at 2, code 6 at 3 and code 7
            // at 4.
            tiletemp.Add(new AnimTile(Counter.CurrentSlot, new TileFrame(1, 136), new TileFrame(2, 137), new TileFrame(3, 137), new TileFrame(4, 137)));
            tiletemp.Add(new AnimTile(Counter.CurrentSlot, new TileFrame(1, 137), new TileFrame(2, 136), new TileFrame(3, 137), new TileFrame(4, 137)));
            tiletemp.Add(new AnimTile(Counter.CurrentSlot, new TileFrame(1, 137), new TileFrame(2, 137), new TileFrame(3, 136), new TileFrame(4, 137)));
            tiletemp.Add(new AnimTile(Counter.CurrentSlot, new TileFrame(1, 137), new TileFrame(2, 137), new TileFrame(3, 137), new TileFrame(4, 136)));
            // From here the trailing numbers are the codes. Codes 8 to 14 do not all equal their
            // frame numbers: 8 shows frame 0, 9 shows frame 1, 11 shows frame 2, 12 shows frame 3
            // and 14 shows frame 4, while 10 and 13 keep frames 10 and 13. From code 15 on, code
            // and frame number match again.
            tiletemp.Add(new SimpleTile(0));//8
            tiletemp.Add(new SimpleTile(1));//9
            tiletemp.Add(new SimpleTile(10));//10
            tiletemp.Add(new SimpleTile(2));//11
            tiletemp.Add(new SimpleTile(3));//12
            tiletemp.Add(new SimpleTile(13));//13
            tiletemp.Add(new SimpleTile(4));//14
            tiletemp.Add(new SimpleTile(15));//15
            tiletemp.Add(new SimpleTile(16));//16
            tiletemp.Add(new SimpleTile(17));//17
            tiletemp.Add(new SimpleTile(18));//18
            tiletemp.Add(new SimpleTile(19));//19
            tiletemp.Add(new SimpleTile(20));//20
            tiletemp.Add(new SimpleTile(21));//21
            tiletemp.Add(new SimpleTile(22));//22
            tiletemp.Add(new SimpleTile(23));//23
            tiletemp.Add(new SimpleTile(24));//24
            tiletemp.Add(new SimpleTile(25));//25
            tiletemp.Add(new SimpleTile(26));//26
            tiletemp.Add(new SimpleTile(27));//27
            tiletemp.Add(new SimpleTile(28));//28
            tiletemp.Add(new SimpleTile(29));//29
            tiletemp.Add(new SimpleTile(30));//30
            tiletemp.Add(new SimpleTile(31));//31
            // Code 32 is the shared empty tile rather than a SimpleTile for frame 32. FireText
            // does the same, so this code draws nothing in either text set.
            tiletemp.Add(EmptyTile.Value);//32
            tiletemp.Add(new SimpleTile(33));//33
            tiletemp.Add(new SimpleTile(34));//34
            tiletemp.Add(new SimpleTile(35));//35
            tiletemp.Add(new SimpleTile(36));//36
            tiletemp.Add(new SimpleTile(37));//37
            tiletemp.Add(new SimpleTile(38));//38
            tiletemp.Add(new SimpleTile(39));//39
            tiletemp.Add(new SimpleTile(40));//40
            tiletemp.Add(new SimpleTile(41));//41
            tiletemp.Add(new SimpleTile(42));//42
            tiletemp.Add(new SimpleTile(43));//43
            tiletemp.Add(new SimpleTile(44));//44
            tiletemp.Add(new SimpleTile(45));//45
            tiletemp.Add(new SimpleTile(46));//46
            tiletemp.Add(new SimpleTile(47));//47
            tiletemp.Add(new SimpleTile(48));//48
            tiletemp.Add(new SimpleTile(49));//49
            tiletemp.Add(new SimpleTile(50));//50
            tiletemp.Add(new SimpleTile(51));//51
            tiletemp.Add(new SimpleTile(52));//52
            tiletemp.Add(new SimpleTile(53));//53
            tiletemp.Add(new SimpleTile(54));//54
            tiletemp.Add(new SimpleTile(55));//55
            tiletemp.Add(new SimpleTile(56));//56
            tiletemp.Add(new SimpleTile(57));//57
            tiletemp.Add(new SimpleTile(58));//58
            tiletemp.Add(new SimpleTile(59));//59
            tiletemp.Add(new SimpleTile(60));//60
            tiletemp.Add(new SimpleTile(61));//61
            tiletemp.Add(new SimpleTile(62));//62
            tiletemp.Add(new SimpleTile(63));//63
            tiletemp.Add(new SimpleTile(64));//64
            tiletemp.Add(new SimpleTile(65));//65
            tiletemp.Add(new SimpleTile(66));//66
            tiletemp.Add(new SimpleTile(67));//67
            tiletemp.Add(new SimpleTile(68));//68
            tiletemp.Add(new SimpleTile(69));//69
            tiletemp.Add(new SimpleTile(70));//70
            tiletemp.Add(new SimpleTile(71));//71
            tiletemp.Add(new SimpleTile(72));//72
            tiletemp.Add(new SimpleTile(73));//73
            tiletemp.Add(new SimpleTile(74));//74
            tiletemp.Add(new SimpleTile(75));//75
            tiletemp.Add(new SimpleTile(76));//76
            tiletemp.Add(new SimpleTile(77));//77
            tiletemp.Add(new SimpleTile(78));//78
            tiletemp.Add(new SimpleTile(79));//79
            tiletemp.Add(new SimpleTile(80));//80
            tiletemp.Add(new SimpleTile(81));//81
            tiletemp.Add(new SimpleTile(82));//82
            tiletemp.Add(new SimpleTile(83));//83
            tiletemp.Add(new SimpleTile(84));//84
            tiletemp.Add(new SimpleTile(85));//85
            tiletemp.Add(new SimpleTile(86));//86
            tiletemp.Add(new SimpleTile(87));//87
            tiletemp.Add(new SimpleTile(88));//88
            tiletemp.Add(new SimpleTile(89));//89
            tiletemp.Add(new SimpleTile(90));//90
            tiletemp.Add(new SimpleTile(91));//91
            tiletemp.Add(new SimpleTile(92));//92
            tiletemp.Add(new SimpleTile(93));//93
            tiletemp.Add(new SimpleTile(94));//94
            tiletemp.Add(new SimpleTile(95));//95
            tiletemp.Add(new SimpleTile(96));//96
            tiletemp.Add(new SimpleTile(97));//97
            tiletemp.Add(new SimpleTile(98));//98
            tiletemp.Add(new SimpleTile(99));//99
            tiletemp.Add(new SimpleTile(100));//100
            tiletemp.Add(new SimpleTile(101));//101
            tiletemp.Add(new SimpleTile(102));//102
            tiletemp.Add(new SimpleTile(103));//103
            tiletemp.Add(new SimpleTile(104));//104
            tiletemp.Add(new SimpleTile(105));//105
            tiletemp.Add(new SimpleTile(106));//106
            tiletemp.Add(new SimpleTile(107));//107
            tiletemp.Add(new SimpleTile(108));//108
            tiletemp.Add(new SimpleTile(109));//109
            tiletemp.Add(new SimpleTile(110));//110
            tiletemp.Add(new SimpleTile(111));//111
            tiletemp.Add(new SimpleTile(112));//112
            tiletemp.Add(new SimpleTile(113));//113
            tiletemp.Add(new SimpleTile(114));//114
            tiletemp.Add(new SimpleTile(115));//115
            tiletemp.Add(new SimpleTile(116));//116
            tiletemp.Add(new SimpleTile(117));//117
            tiletemp.Add(new SimpleTile(118));//118
            tiletemp.Add(new SimpleTile(119));//119
            tiletemp.Add(new SimpleTile(120));//120
            tiletemp.Add(new SimpleTile(121));//121
            tiletemp.Add(new SimpleTile(122));//122
            tiletemp.Add(new SimpleTile(123));//123
            tiletemp.Add(new SimpleTile(124));//124
            tiletemp.Add(new SimpleTile(125));//125
            tiletemp.Add(new SimpleTile(126));//126
            tiletemp.Add(new SimpleTile(127));//127
            tiletemp.Add(new SimpleTile(128));//128

            // Codes 129 to 137 extend CoolText past FireText's last code, 128. They cover frames
            // 129 to 137, the same frames the animated codes 1 to 7 use.
            tiletemp.Add(new SimpleTile(129));//129
            tiletemp.Add(new SimpleTile(130));//130
            tiletemp.Add(new SimpleTile(131));//131
            tiletemp.Add(new SimpleTile(132));//132
            tiletemp.Add(new SimpleTile(133));//133
            tiletemp.Add(new SimpleTile(134));//134
            tiletemp.Add(new SimpleTile(135));//135
            tiletemp.Add(new SimpleTile(136));//136
            tiletemp.Add(new SimpleTile(137));//137

            // CoolText ends with 138 tiles, codes 0 to 137. ToArray(typeof(TileBase)) returns a
            // typed copy, so every element added above must be assignable to TileBase.
            m_CoolText=new Tileset((TileBase[])tiletemp.ToArray(typeof(TileBase)),11,15,"CoolFontFrames");

            // A new list restarts the codes at 0 for FireText.
            tiletemp = new ArrayList();
            // FireText is a plain identity map: codes 1 to 128 show the frame of the same number,
            // except that 0 and 32 are the empty tile. Unlike CoolText, codes 1 to 7 here are
            // plain frames and nothing exists above 128. TileCount is therefore 129, and a code
            // such as 130, valid in CoolText, throws here.
            tiletemp.Add(EmptyTile.Value);//0
            tiletemp.Add(new SimpleTile(1));//1
            tiletemp.Add(new SimpleTile(2));//2
            tiletemp.Add(new SimpleTile(3));//3
            tiletemp.Add(new SimpleTile(4));//4
            tiletemp.Add(new SimpleTile(5));//5
            tiletemp.Add(new SimpleTile(6));//6
            tiletemp.Add(new SimpleTile(7));//7
            tiletemp.Add(new SimpleTile(8));//8
            tiletemp.Add(new SimpleTile(9));//9
            tiletemp.Add(new SimpleTile(10));//10
            tiletemp.Add(new SimpleTile(11));//11
            tiletemp.Add(new SimpleTile(12));//12
            tiletemp.Add(new SimpleTile(13));//13
            tiletemp.Add(new SimpleTile(14));//14
            tiletemp.Add(new SimpleTile(15));//15
            tiletemp.Add(new SimpleTile(16));//16
            tiletemp.Add(new SimpleTile(17));//17
            tiletemp.Add(new SimpleTile(18));//18
            tiletemp.Add(new SimpleTile(19));//19
            tiletemp.Add(new SimpleTile(20));//20
            tiletemp.Add(new SimpleTile(21));//21
            tiletemp.Add(new SimpleTile(22));//22
            tiletemp.Add(new SimpleTile(23));//23
            tiletemp.Add(new SimpleTile(24));//24
            tiletemp.Add(new SimpleTile(25));//25
            tiletemp.Add(new SimpleTile(26));//26
            tiletemp.Add(new SimpleTile(27));//27
            tiletemp.Add(new SimpleTile(28));//28
            tiletemp.Add(new SimpleTile(29));//29
            tiletemp.Add(new SimpleTile(30));//30
            tiletemp.Add(new SimpleTile(31));//31
            tiletemp.Add(EmptyTile.Value);//32
            tiletemp.Add(new SimpleTile(33));//33
            tiletemp.Add(new SimpleTile(34));//34
            tiletemp.Add(new SimpleTile(35));//35
            tiletemp.Add(new SimpleTile(36));//36
            tiletemp.Add(new SimpleTile(37));//37
            tiletemp.Add(new SimpleTile(38));//38
            tiletemp.Add(new SimpleTile(39));//39
            tiletemp.Add(new SimpleTile(40));//40
            tiletemp.Add(new SimpleTile(41));//41
            tiletemp.Add(new SimpleTile(42));//42
            tiletemp.Add(new SimpleTile(43));//43
            tiletemp.Add(new SimpleTile(44));//44
            tiletemp.Add(new SimpleTile(45));//45
            tiletemp.Add(new SimpleTile(46));//46
            tiletemp.Add(new SimpleTile(47));//47
            tiletemp.Add(new SimpleTile(48));//48
            tiletemp.Add(new SimpleTile(49));//49
            tiletemp.Add(new SimpleTile(50));//50
            tiletemp.Add(new SimpleTile(51));//51
            tiletemp.Add(new SimpleTile(52));//52
            tiletemp.Add(new SimpleTile(53));//53
            tiletemp.Add(new SimpleTile(54));//54
            tiletemp.Add(new SimpleTile(55));//55
            tiletemp.Add(new SimpleTile(56));//56
            tiletemp.Add(new SimpleTile(57));//57
            tiletemp.Add(new SimpleTile(58));//58
            tiletemp.Add(new SimpleTile(59));//59
            tiletemp.Add(new SimpleTile(60));//60
            tiletemp.Add(new SimpleTile(61));//61
            tiletemp.Add(new SimpleTile(62));//62
            tiletemp.Add(new SimpleTile(63));//63
            tiletemp.Add(new SimpleTile(64));//64
            tiletemp.Add(new SimpleTile(65));//65
            tiletemp.Add(new SimpleTile(66));//66
            tiletemp.Add(new SimpleTile(67));//67
            tiletemp.Add(new SimpleTile(68));//68
            tiletemp.Add(new SimpleTile(69));//69
            tiletemp.Add(new SimpleTile(70));//70
            tiletemp.Add(new SimpleTile(71));//71
            tiletemp.Add(new SimpleTile(72));//72
            tiletemp.Add(new SimpleTile(73));//73
            tiletemp.Add(new SimpleTile(74));//74
            tiletemp.Add(new SimpleTile(75));//75
            tiletemp.Add(new SimpleTile(76));//76
            tiletemp.Add(new SimpleTile(77));//77
            tiletemp.Add(new SimpleTile(78));//78
            tiletemp.Add(new SimpleTile(79));//79
            tiletemp.Add(new SimpleTile(80));//80
            tiletemp.Add(new SimpleTile(81));//81
            tiletemp.Add(new SimpleTile(82));//82
            tiletemp.Add(new SimpleTile(83));//83
            tiletemp.Add(new SimpleTile(84));//84
            tiletemp.Add(new SimpleTile(85));//85
            tiletemp.Add(new SimpleTile(86));//86
            tiletemp.Add(new SimpleTile(87));//87
            tiletemp.Add(new SimpleTile(88));//88
            tiletemp.Add(new SimpleTile(89));//89
            tiletemp.Add(new SimpleTile(90));//90
            tiletemp.Add(new SimpleTile(91));//91
            tiletemp.Add(new SimpleTile(92));//92
            tiletemp.Add(new SimpleTile(93));//93
            tiletemp.Add(new SimpleTile(94));//94
            tiletemp.Add(new SimpleTile(95));//95
            tiletemp.Add(new SimpleTile(96));//96
            tiletemp.Add(new SimpleTile(97));//97
            tiletemp.Add(new SimpleTile(98));//98
            tiletemp.Add(new SimpleTile(99));//99
            tiletemp.Add(new SimpleTile(100));//100
            tiletemp.Add(new SimpleTile(101));//101
            tiletemp.Add(new SimpleTile(102));//102
            tiletemp.Add(new SimpleTile(103));//103
            tiletemp.Add(new SimpleTile(104));//104
            tiletemp.Add(new SimpleTile(105));//105
            tiletemp.Add(new SimpleTile(106));//106
            tiletemp.Add(new SimpleTile(107));//107
            tiletemp.Add(new SimpleTile(108));//108
            tiletemp.Add(new SimpleTile(109));//109
            tiletemp.Add(new SimpleTile(110));//110
            tiletemp.Add(new SimpleTile(111));//111
            tiletemp.Add(new SimpleTile(112));//112
            tiletemp.Add(new SimpleTile(113));//113
            tiletemp.Add(new SimpleTile(114));//114
            tiletemp.Add(new SimpleTile(115));//115
            tiletemp.Add(new SimpleTile(116));//116
            tiletemp.Add(new SimpleTile(117));//117
            tiletemp.Add(new SimpleTile(118));//118
            tiletemp.Add(new SimpleTile(119));//119
            tiletemp.Add(new SimpleTile(120));//120
            tiletemp.Add(new SimpleTile(121));//121
            tiletemp.Add(new SimpleTile(122));//122
            tiletemp.Add(new SimpleTile(123));//123
            tiletemp.Add(new SimpleTile(124));//124
            tiletemp.Add(new SimpleTile(125));//125
            tiletemp.Add(new SimpleTile(126));//126
            tiletemp.Add(new SimpleTile(127));//127
            tiletemp.Add(new SimpleTile(128));//128

            // Same 11 by 15 size and the same empty codes 0 and 32 as CoolText. It has its own
            // frameset name and a shorter table.
            m_FireText = new Tileset((TileBase[])tiletemp.ToArray(typeof(TileBase)), 11, 15, "FireFontFrames");

            // MainTiles has no trailing code comments, so codes must be counted. The list restarts
            // at 0, and each Add below is one code higher than the one before.
            tiletemp = new ArrayList();
            tiletemp.Add(EmptyTile.Value); //0
            // Codes 1 to 26 equal their frame numbers. The category sequence None, Uphill,
            // Downhill, HalfUpLeft, HalfUpRight, HalfDownLeft, HalfDownRight, then TopSolid with
            // TopSolidClimbing, repeats over codes 1–8, 9–16 and 19–26. Code 9 adds WormDiggable
            // to its None, and codes 17 and 18 take no membership argument.
            tiletemp.Add(new SimpleTile(1,new TileCategorySimpleMembership(TileCategoryName.None)));
            tiletemp.Add(new SimpleTile(2,new TileCategorySimpleMembership(TileCategoryName.Uphill)));
            tiletemp.Add(new SimpleTile(3, new TileCategorySimpleMembership(TileCategoryName.Downhill)));
            tiletemp.Add(new SimpleTile(4, new TileCategorySimpleMembership(TileCategoryName.HalfUpLeft)));
            tiletemp.Add(new SimpleTile(5, new TileCategorySimpleMembership(TileCategoryName.HalfUpRight)));
            tiletemp.Add(new SimpleTile(6, new TileCategorySimpleMembership(TileCategoryName.HalfDownLeft)));
            tiletemp.Add(new SimpleTile(7, new TileCategorySimpleMembership(TileCategoryName.HalfDownRight)));
            tiletemp.Add(new SimpleTile(8, new TileCategorySimpleMembership(TileCategoryName.TopSolid, TileCategoryName.TopSolidClimbing)));
            tiletemp.Add(new SimpleTile(9, new TileCategorySimpleMembership(TileCategoryName.None, TileCategoryName.WormDiggable)));
            tiletemp.Add(new SimpleTile(10,new TileCategorySimpleMembership(TileCategoryName.Uphill)));
            tiletemp.Add(new SimpleTile(11, new TileCategorySimpleMembership(TileCategoryName.Downhill)));
            tiletemp.Add(new SimpleTile(12, new TileCategorySimpleMembership(TileCategoryName.HalfUpLeft)));
            tiletemp.Add(new SimpleTile(13, new TileCategorySimpleMembership(TileCategoryName.HalfUpRight)));
            tiletemp.Add(new SimpleTile(14, new TileCategorySimpleMembership(TileCategoryName.HalfDownLeft)));
            tiletemp.Add(new SimpleTile(15, new TileCategorySimpleMembership(TileCategoryName.HalfDownRight)));
            tiletemp.Add(new SimpleTile(16, new TileCategorySimpleMembership(TileCategoryName.TopSolid, TileCategoryName.TopSolidClimbing)));
            tiletemp.Add(new SimpleTile(17));
            tiletemp.Add(new SimpleTile(18));
            tiletemp.Add(new SimpleTile(19,new TileCategorySimpleMembership(TileCategoryName.None)));
            tiletemp.Add(new SimpleTile(20,new TileCategorySimpleMembership(TileCategoryName.Uphill)));
            tiletemp.Add(new SimpleTile(21, new TileCategorySimpleMembership(TileCategoryName.Downhill)));
            tiletemp.Add(new SimpleTile(22, new TileCategorySimpleMembership(TileCategoryName.HalfUpLeft)));
            tiletemp.Add(new SimpleTile(23, new TileCategorySimpleMembership(TileCategoryName.HalfUpRight)));
            tiletemp.Add(new SimpleTile(24, new TileCategorySimpleMembership(TileCategoryName.HalfDownLeft)));
            tiletemp.Add(new SimpleTile(25, new TileCategorySimpleMembership(TileCategoryName.HalfDownRight)));
            tiletemp.Add(new SimpleTile(26, new TileCategorySimpleMembership(TileCategoryName.TopSolid, TileCategoryName.TopSolidClimbing)));
            // Codes 27 to 33 reuse frames 61 to 68. Code 27 (frame 61) is Ignitable with None, and
            // codes 28 and 30 are Ignitable frames 62 and 65. Codes 29 and 31 are Perilous,
            // Touchable FrameCounter animations that keep 62 or 65 first and alternate the second
            // frame, 63/64 or 66/67, at first arguments 6 and 12. Codes 32 and 33 list 68 after 62
            // or 65 and are marked Igniting.
            tiletemp.Add(new SimpleTile(61, new TileCategorySimpleMembership(TileCategoryName.Ignitable, TileCategoryName.None)));
            tiletemp.Add(new SimpleTile(62, new TileCategorySimpleMembership(TileCategoryName.Ignitable)));

            tiletemp.Add(new AnimTile(Counter.FrameCounter,new TileCategorySimpleMembership(TileCategoryName.Perilous,TileCategoryName.Touchable),
                new TileFrame(6,62,63),new TileFrame(12,62,64)));
            tiletemp.Add(new SimpleTile(65, new TileCategorySimpleMembership(TileCategoryName.Ignitable)));
            tiletemp.Add(new AnimTile(Counter.FrameCounter, new TileCategorySimpleMembership(TileCategoryName.Perilous, TileCategoryName.Touchable),
                new TileFrame(6, 65, 66), new TileFrame(12, 65, 67)));

            tiletemp.Add(new SimpleTile(new int[] {62,68}, new TileCategorySimpleMembership(TileCategoryName.Igniting)));
            tiletemp.Add(new SimpleTile(new int[] {65,68}, new TileCategorySimpleMembership(TileCategoryName.Igniting)));
            
            // Codes 34 to 41 need counting. Frames 71, 77 and 81 sit at codes 34, 38 and 40 with
            // no membership. The other codes in this run are Climbable, and code 39 (frame 78) is
            // also TopSolidMid.
            tiletemp.Add(new SimpleTile(71));
            tiletemp.Add(new SimpleTile(72, new TileCategorySimpleMembership(TileCategoryName.Climbable)));
            tiletemp.Add(new SimpleTile(73, new TileCategorySimpleMembership(TileCategoryName.Climbable)));
            tiletemp.Add(new SimpleTile(74, new TileCategorySimpleMembership(TileCategoryName.Climbable)));
            tiletemp.Add(new SimpleTile(77));
            tiletemp.Add(new SimpleTile(78, new TileCategorySimpleMembership(TileCategoryName.Climbable,TileCategoryName.TopSolidMid)));
            tiletemp.Add(new SimpleTile(81));
            tiletemp.Add(new SimpleTile(82, new TileCategorySimpleMembership(TileCategoryName.Climbable)));

            // Code 42 is a 15-entry FrameCounter animation with no membership. Every entry lists
            // frame 95 first, and the first arguments climb from 16 to 300. The entries at 128,
            // 176 and 300 list 95 alone; the rest add one frame between 96 and 106, with 98
            // appearing at both 64 and 192.
            tiletemp.Add(new AnimTile(Counter.FrameCounter,new TileFrame(16,95,96),new TileFrame(32,95,97),new TileFrame(64,95,98),new TileFrame(80,95,99),
                new TileFrame(96,95,100),new TileFrame(112,95,101),new TileFrame(128,95),new TileFrame(144,95,102),new TileFrame(160,95,103),
                new TileFrame(176,95),new TileFrame(192,95,98),new TileFrame(208,95,104),new TileFrame(224,95,105),
                new TileFrame(240,95,106),new TileFrame(300,95)));

            // Codes 43 and 44 show frames 107 and 108. Codes 45 to 49 then equal their frame
            // numbers again.
            tiletemp.Add(new SimpleTile(107));
            tiletemp.Add(new SimpleTile(108));
            tiletemp.Add(new SimpleTile(45));
            tiletemp.Add(new SimpleTile(46));
            tiletemp.Add(new SimpleTile(47));
            tiletemp.Add(new SimpleTile(48));
            tiletemp.Add(new SimpleTile(49));

            // Codes 50 and 51 are Touchable FrameCounter animations. Each has seven single-frame
            // entries, at first arguments 4 to 28 in steps of 4: frames 27–33 for code 50 and
            // 34–40 for code 51.
            tiletemp.Add(new AnimTile(Counter.FrameCounter, new TileCategorySimpleMembership(TileCategoryName.Touchable),
                 new TileFrame(4,27 ),
                 new TileFrame(8,28 ),
                 new TileFrame(12,29 ),
                 new TileFrame(16,30 ),
                 new TileFrame(20,31 ) ,
                 new TileFrame(24,32 ) ,
                 new TileFrame(28,33 ) 
                ));
            tiletemp.Add(new AnimTile(Counter.FrameCounter, new TileCategorySimpleMembership(TileCategoryName.Touchable),
                 new TileFrame(4, 34),
                 new TileFrame(8, 35),
                 new TileFrame(12, 36),
                 new TileFrame(16, 37),
                 new TileFrame(20, 38),
                 new TileFrame(24, 39),
                 new TileFrame(28, 40)
                ));
            // Code 52 has twelve entries at first arguments 4 to 48. Its frames go 49, 50, 51, 52,
            // 54, 55, 56 and then back down 55, 54, 52, 51, 50. The sequence runs out and back
            // instead of restarting at 49.
            tiletemp.Add(new AnimTile(Counter.FrameCounter, new TileCategorySimpleMembership(TileCategoryName.Touchable),
                 new TileFrame(4, 49),
                 new TileFrame(8, 50),
                 new TileFrame(12, 51),
                 new TileFrame(16,52),
                 new TileFrame(20,54 ),
                 new TileFrame(24,55 ) ,
                 new TileFrame(28,56),
                 new TileFrame(32,55 ),
                 new TileFrame(36,54 ),
                 new TileFrame(40,52 ),
                 new TileFrame(44,51 ) ,
                 new TileFrame(48,50 ) 
                ));
            // Codes 53 and 54 use the same four frames, 57 to 60, at first arguments 3, 6, 9 and
            // 12, in opposite order. The order matches their ConveyorRight and ConveyorLeft
            // categories, and both also list None.
            tiletemp.Add(new AnimTile(Counter.FrameCounter, new TileCategorySimpleMembership(TileCategoryName.ConveyorRight, TileCategoryName.None),
                 new TileFrame(3, 57),new TileFrame(6, 58),new TileFrame(9, 59),new TileFrame(12,60)));
            tiletemp.Add(new AnimTile(Counter.FrameCounter, new TileCategorySimpleMembership(TileCategoryName.ConveyorLeft, TileCategoryName.None), 
                 new TileFrame(3, 60), new TileFrame(6, 59), new TileFrame(9, 58), new TileFrame(12,57)));

            // Codes 55 to 58 show frames 84 to 87. Codes 55 and 56 are Touchable, 57 is Ignitable
            // with None, and 58 is PlayerMeltable and Touchable. Codes 59 and 60 (frames 88 and
            // 89) are Faucet, None and Touchable.
            tiletemp.Add(new SimpleTile(84,new TileCategorySimpleMembership(TileCategoryName.Touchable)));
            tiletemp.Add(new SimpleTile(85, new TileCategorySimpleMembership(TileCategoryName.Touchable)));
            tiletemp.Add(new SimpleTile(86, new TileCategorySimpleMembership(TileCategoryName.Ignitable, TileCategoryName.None)));
            tiletemp.Add(new SimpleTile(87, new TileCategorySimpleMembership(TileCategoryName.PlayerMeltable,TileCategoryName.Touchable)));

            tiletemp.Add(new SimpleTile(88, new TileCategorySimpleMembership(TileCategoryName.Faucet, TileCategoryName.None, TileCategoryName.Touchable)));
            tiletemp.Add(new SimpleTile(89, new TileCategorySimpleMembership(TileCategoryName.Faucet, TileCategoryName.None, TileCategoryName.Touchable)));

            // Codes 61 and 62 both show frame 90 as Climbable. Code 62 lists frame 26 after it,
            // the frame of code 26, and adds TopSolid.
            tiletemp.Add(new SimpleTile(90, new TileCategorySimpleMembership(TileCategoryName.Climbable)));
            tiletemp.Add(new SimpleTile(new int[]{90,26}, new TileCategorySimpleMembership(TileCategoryName.Climbable,TileCategoryName.TopSolid)));
            
            // Codes 63 to 65, frames 91 to 93, carry InstantDeath, None and Touchable. Code 66 is
            // frame 94 with AffectBots and Biohazard. Code 67 lists frame 19, the frame of code
            // 19, before 94 and adds None.
            tiletemp.Add(new SimpleTile(91, new TileCategorySimpleMembership(TileCategoryName.InstantDeath, TileCategoryName.None, TileCategoryName.Touchable)));
            tiletemp.Add(new SimpleTile(92, new TileCategorySimpleMembership(TileCategoryName.InstantDeath, TileCategoryName.None, TileCategoryName.Touchable)));
            tiletemp.Add(new SimpleTile(93, new TileCategorySimpleMembership(TileCategoryName.InstantDeath, TileCategoryName.None, TileCategoryName.Touchable)));
            tiletemp.Add(new SimpleTile(94, new TileCategorySimpleMembership(TileCategoryName.AffectBots, TileCategoryName.Biohazard)));
            tiletemp.Add(new SimpleTile(new int[]{19,94}, new TileCategorySimpleMembership(TileCategoryName.AffectBots, TileCategoryName.Biohazard,TileCategoryName.None)));

            // Codes 68 to 76 show frames 109 to 117 with no membership, and codes 77 and 78
            // (frames 118 and 119) are Touchable. Codes 79 to 84 alternate DownCeiling and
            // UpCeiling over frames 120 to 125. Code 85 is frame 126 as Checkpoint and Touchable.
            tiletemp.Add(new SimpleTile(109));
            tiletemp.Add(new SimpleTile(110));
            tiletemp.Add(new SimpleTile(111));
            tiletemp.Add(new SimpleTile(112));
            tiletemp.Add(new SimpleTile(113));
            tiletemp.Add(new SimpleTile(114));
            tiletemp.Add(new SimpleTile(115));
            tiletemp.Add(new SimpleTile(116));
            tiletemp.Add(new SimpleTile(117));
            tiletemp.Add(new SimpleTile(118,new TileCategorySimpleMembership(TileCategoryName.Touchable)));
            tiletemp.Add(new SimpleTile(119, new TileCategorySimpleMembership(TileCategoryName.Touchable)));
            tiletemp.Add(new SimpleTile(120, new TileCategorySimpleMembership(TileCategoryName.DownCeiling)));
            tiletemp.Add(new SimpleTile(121, new TileCategorySimpleMembership(TileCategoryName.UpCeiling)));
            tiletemp.Add(new SimpleTile(122, new TileCategorySimpleMembership(TileCategoryName.DownCeiling)));
            tiletemp.Add(new SimpleTile(123, new TileCategorySimpleMembership(TileCategoryName.UpCeiling)));
            tiletemp.Add(new SimpleTile(124, new TileCategorySimpleMembership(TileCategoryName.DownCeiling)));
            tiletemp.Add(new SimpleTile(125, new TileCategorySimpleMembership(TileCategoryName.UpCeiling)));
            tiletemp.Add(new SimpleTile(126, new TileCategorySimpleMembership(TileCategoryName.Checkpoint,TileCategoryName.Touchable)));
            // Code 86 is a SimpleTile for frame 0, separate from the empty tile at code 0. Codes
            // 87 and 88 show frames 127 and 128, which codes 127 and 128 show again below.
            tiletemp.Add(new SimpleTile(0));
            tiletemp.Add(new SimpleTile(127));
            tiletemp.Add(new SimpleTile(128));

            // From code 89 to the end, code and frame number match, 89 through 128. Many frames
            // are therefore reachable under two codes; for example, frame 109 appears at codes 68
            // and 109. MainTiles has 129 tiles.
            tiletemp.Add(new SimpleTile(89));
            tiletemp.Add(new SimpleTile(90));
            tiletemp.Add(new SimpleTile(91));
            tiletemp.Add(new SimpleTile(92));
            tiletemp.Add(new SimpleTile(93));
            tiletemp.Add(new SimpleTile(94));
            tiletemp.Add(new SimpleTile(95));
            tiletemp.Add(new SimpleTile(96));
            tiletemp.Add(new SimpleTile(97));
            tiletemp.Add(new SimpleTile(98));
            tiletemp.Add(new SimpleTile(99));
            tiletemp.Add(new SimpleTile(100));
            tiletemp.Add(new SimpleTile(101));
            tiletemp.Add(new SimpleTile(102));
            tiletemp.Add(new SimpleTile(103));
            tiletemp.Add(new SimpleTile(104));
            tiletemp.Add(new SimpleTile(105));
            tiletemp.Add(new SimpleTile(106));
            tiletemp.Add(new SimpleTile(107));
            tiletemp.Add(new SimpleTile(108));
            tiletemp.Add(new SimpleTile(109));
            tiletemp.Add(new SimpleTile(110));
            tiletemp.Add(new SimpleTile(111));
            tiletemp.Add(new SimpleTile(112));
            tiletemp.Add(new SimpleTile(113));
            tiletemp.Add(new SimpleTile(114));
            tiletemp.Add(new SimpleTile(115));
            tiletemp.Add(new SimpleTile(116));
            tiletemp.Add(new SimpleTile(117));
            tiletemp.Add(new SimpleTile(118));
            tiletemp.Add(new SimpleTile(119));
            tiletemp.Add(new SimpleTile(120));
            tiletemp.Add(new SimpleTile(121));
            tiletemp.Add(new SimpleTile(122));
            tiletemp.Add(new SimpleTile(123));
            tiletemp.Add(new SimpleTile(124));
            tiletemp.Add(new SimpleTile(125));
            tiletemp.Add(new SimpleTile(126));
            tiletemp.Add(new SimpleTile(127));
            tiletemp.Add(new SimpleTile(128));
            // Each tile is 32 by 32 pixels. Changing the frameset name changes where every code
            // above gets its images.
            m_MainTiles = new Tileset((TileBase[])tiletemp.ToArray(typeof(TileBase)), 32, 32, "MainFrames");

            // WorldMapTiles restarts at code 0 and, unlike MainTiles, marks each code up to 86
            // with a trailing comment.
            tiletemp = new ArrayList();
            tiletemp.Add(EmptyTile.Value); //0
            // Up to code 86, each code equals the last frame number in its list. Codes 1–3, 24–37
            // and 58–86 pass a membership of None alone, while 4–23 and 38–57 pass no membership
            // argument.
            tiletemp.Add(new SimpleTile(1,new TileCategorySimpleMembership(TileCategoryName.None))); //1
            tiletemp.Add(new SimpleTile(2, new TileCategorySimpleMembership(TileCategoryName.None))); //2
            tiletemp.Add(new SimpleTile(3, new TileCategorySimpleMembership(TileCategoryName.None))); //3
            tiletemp.Add(new SimpleTile(4)); //4
            tiletemp.Add(new SimpleTile(5)); //5
            tiletemp.Add(new SimpleTile(6)); //6
            tiletemp.Add(new SimpleTile(7)); //7
            tiletemp.Add(new SimpleTile(8)); //8
            tiletemp.Add(new SimpleTile(9)); //9
            tiletemp.Add(new SimpleTile(10)); //10
            tiletemp.Add(new SimpleTile(11)); //11
            tiletemp.Add(new SimpleTile(12)); //12
            tiletemp.Add(new SimpleTile(13)); //13
            tiletemp.Add(new SimpleTile(14)); //14
            tiletemp.Add(new SimpleTile(15)); //15
            tiletemp.Add(new SimpleTile(16)); //16
            tiletemp.Add(new SimpleTile(17)); //17
            tiletemp.Add(new SimpleTile(18)); //18
            tiletemp.Add(new SimpleTile(19)); //19
            tiletemp.Add(new SimpleTile(20)); //20
            tiletemp.Add(new SimpleTile(21)); //21
            tiletemp.Add(new SimpleTile(22)); //22
            tiletemp.Add(new SimpleTile(23)); //23
            tiletemp.Add(new SimpleTile(24, new TileCategorySimpleMembership(TileCategoryName.None))); //24
            tiletemp.Add(new SimpleTile(25, new TileCategorySimpleMembership(TileCategoryName.None))); //25
            tiletemp.Add(new SimpleTile(26, new TileCategorySimpleMembership(TileCategoryName.None))); //26
            tiletemp.Add(new SimpleTile(27, new TileCategorySimpleMembership(TileCategoryName.None))); //27
            tiletemp.Add(new SimpleTile(28, new TileCategorySimpleMembership(TileCategoryName.None))); //28
            tiletemp.Add(new SimpleTile(29, new TileCategorySimpleMembership(TileCategoryName.None))); //29
            tiletemp.Add(new SimpleTile(30, new TileCategorySimpleMembership(TileCategoryName.None))); //30
            tiletemp.Add(new SimpleTile(31, new TileCategorySimpleMembership(TileCategoryName.None))); //31
            tiletemp.Add(new SimpleTile(32, new TileCategorySimpleMembership(TileCategoryName.None))); //32
            tiletemp.Add(new SimpleTile(33, new TileCategorySimpleMembership(TileCategoryName.None))); //33
            tiletemp.Add(new SimpleTile(34, new TileCategorySimpleMembership(TileCategoryName.None))); //34
            tiletemp.Add(new SimpleTile(35, new TileCategorySimpleMembership(TileCategoryName.None))); //35
            tiletemp.Add(new SimpleTile(36, new TileCategorySimpleMembership(TileCategoryName.None))); //36
            tiletemp.Add(new SimpleTile(37, new TileCategorySimpleMembership(TileCategoryName.None))); //37

            tiletemp.Add(new SimpleTile(38)); //38
            // Codes 39 to 71, 33 tiles, each list frame 4 (the frame of code 4) first and their
            // own frame second. All of them share that first frame.
            tiletemp.Add(new SimpleTile(new int[] { 4, 39 })); //39
            tiletemp.Add(new SimpleTile(new int[] { 4, 40 })); //40
            tiletemp.Add(new SimpleTile(new int[] { 4, 41 })); //41
            tiletemp.Add(new SimpleTile(new int[] { 4, 42 })); //42
            tiletemp.Add(new SimpleTile(new int[] { 4, 43 })); //43
            tiletemp.Add(new SimpleTile(new int[] { 4, 44 })); //44
            tiletemp.Add(new SimpleTile(new int[] { 4, 45 })); //45
            tiletemp.Add(new SimpleTile(new int[] { 4, 46 })); //46
            tiletemp.Add(new SimpleTile(new int[] { 4, 47 })); //47
            tiletemp.Add(new SimpleTile(new int[] { 4, 48 })); //48
            tiletemp.Add(new SimpleTile(new int[] { 4, 49 })); //49
            tiletemp.Add(new SimpleTile(new int[] { 4, 50 })); //50
            tiletemp.Add(new SimpleTile(new int[] { 4, 51 })); //51
            tiletemp.Add(new SimpleTile(new int[] { 4, 52 })); //52
            tiletemp.Add(new SimpleTile(new int[] { 4, 53 })); //53
            tiletemp.Add(new SimpleTile(new int[] { 4, 54 })); //54
            tiletemp.Add(new SimpleTile(new int[] { 4, 55 })); //55
            tiletemp.Add(new SimpleTile(new int[] { 4, 56 })); //56
            tiletemp.Add(new SimpleTile(new int[] { 4, 57 })); //57
            tiletemp.Add(new SimpleTile(new int[] { 4, 58 }, new TileCategorySimpleMembership(TileCategoryName.None))); //58
            tiletemp.Add(new SimpleTile(new int[] { 4, 59 }, new TileCategorySimpleMembership(TileCategoryName.None))); //59
            tiletemp.Add(new SimpleTile(new int[] { 4, 60 }, new TileCategorySimpleMembership(TileCategoryName.None))); //60
            tiletemp.Add(new SimpleTile(new int[] { 4, 61 }, new TileCategorySimpleMembership(TileCategoryName.None))); //61
            tiletemp.Add(new SimpleTile(new int[] { 4, 62 }, new TileCategorySimpleMembership(TileCategoryName.None))); //62
            tiletemp.Add(new SimpleTile(new int[] { 4, 63 }, new TileCategorySimpleMembership(TileCategoryName.None))); //63
            tiletemp.Add(new SimpleTile(new int[] { 4, 64 }, new TileCategorySimpleMembership(TileCategoryName.None))); //64
            tiletemp.Add(new SimpleTile(new int[] { 4, 65 }, new TileCategorySimpleMembership(TileCategoryName.None))); //65
            tiletemp.Add(new SimpleTile(new int[] { 4, 66 }, new TileCategorySimpleMembership(TileCategoryName.None))); //66
            tiletemp.Add(new SimpleTile(new int[] { 4, 67 }, new TileCategorySimpleMembership(TileCategoryName.None))); //67
            tiletemp.Add(new SimpleTile(new int[] { 4, 68 }, new TileCategorySimpleMembership(TileCategoryName.None))); //68
            tiletemp.Add(new SimpleTile(new int[] { 4, 69 }, new TileCategorySimpleMembership(TileCategoryName.None))); //69
            tiletemp.Add(new SimpleTile(new int[] { 4, 70 }, new TileCategorySimpleMembership(TileCategoryName.None))); //70
            tiletemp.Add(new SimpleTile(new int[] { 4, 71 }, new TileCategorySimpleMembership(TileCategoryName.None))); //71
            tiletemp.Add(new SimpleTile(72, new TileCategorySimpleMembership(TileCategoryName.None))); //72
            tiletemp.Add(new SimpleTile(73, new TileCategorySimpleMembership(TileCategoryName.None))); //73
            tiletemp.Add(new SimpleTile(74, new TileCategorySimpleMembership(TileCategoryName.None))); //74
            tiletemp.Add(new SimpleTile(75, new TileCategorySimpleMembership(TileCategoryName.None))); //75
            // Code 76 and codes 83 to 86 list frame 1 first, code 79 lists frame 3 and code 80
            // lists frame 2. In each case the first frame is the one shown by the code of that
            // number.
            tiletemp.Add(new SimpleTile(new int[] { 1, 76 }, new TileCategorySimpleMembership(TileCategoryName.None))); //76
            tiletemp.Add(new SimpleTile(77, new TileCategorySimpleMembership(TileCategoryName.None))); //77
            tiletemp.Add(new SimpleTile(78, new TileCategorySimpleMembership(TileCategoryName.None))); //78
            tiletemp.Add(new SimpleTile(new int[] { 3, 79 }, new TileCategorySimpleMembership(TileCategoryName.None))); //79
            tiletemp.Add(new SimpleTile(new int[] { 2, 80 }, new TileCategorySimpleMembership(TileCategoryName.None))); //80
            tiletemp.Add(new SimpleTile(81, new TileCategorySimpleMembership(TileCategoryName.None))); //81
            tiletemp.Add(new SimpleTile(82, new TileCategorySimpleMembership(TileCategoryName.None))); //82
            tiletemp.Add(new SimpleTile(new int[] { 1, 83 }, new TileCategorySimpleMembership(TileCategoryName.None))); //83
            tiletemp.Add(new SimpleTile(new int[] { 1, 84 }, new TileCategorySimpleMembership(TileCategoryName.None))); //84
            tiletemp.Add(new SimpleTile(new int[] { 1, 85 }, new TileCategorySimpleMembership(TileCategoryName.None))); //85
            tiletemp.Add(new SimpleTile(new int[] { 1, 86 }, new TileCategorySimpleMembership(TileCategoryName.None))); //86
            // Code 87 is a SimpleTile for frame 0. The trailing code comments stop here, so later
            // codes must be counted from 87.
            tiletemp.Add(new SimpleTile(0));

            // Codes 88 and 89 are FrameCounter animations with entries at first arguments 6, 12,
            // 18 and 24. Each entry pairs a changing frame, 90/109/110/109 or 91/111/112/111, with
            // a fixed second frame, 94 or 95. The changing frame passes back through its middle
            // value at the last entry.
            tiletemp.Add(new AnimTile(Counter.FrameCounter,
                new TileFrame(6, 90, 94),
                new TileFrame(12, 109, 94),
                new TileFrame(18, 110, 94),
                new TileFrame(24, 109, 94)
                ));
            tiletemp.Add(new AnimTile(Counter.FrameCounter,
                new TileFrame(6, 91, 95),
                new TileFrame(12, 111, 95),
                new TileFrame(18, 112, 95),
                new TileFrame(24, 111, 95)
                ));
            // Codes 90 to 92 show frames 117 to 119. Codes 93 to 95 list frame 72, the frame of
            // code 72, before those same three frames.
            tiletemp.Add(new SimpleTile(117));
            tiletemp.Add(new SimpleTile(118));
            tiletemp.Add(new SimpleTile(119));
            tiletemp.Add(new SimpleTile(new int[] { 72, 117 }));
            tiletemp.Add(new SimpleTile(new int[] { 72, 118 }));
            tiletemp.Add(new SimpleTile(new int[] { 72, 119 }));

            // Codes 96 to 119 match their frame numbers, so frames 117 to 119 are reachable at
            // codes 90–92 and again at 117–119. WorldMapTiles ends with 120 tiles.
            tiletemp.Add(new SimpleTile(96));
            tiletemp.Add(new SimpleTile(97));
            tiletemp.Add(new SimpleTile(98));
            tiletemp.Add(new SimpleTile(99));
            tiletemp.Add(new SimpleTile(100));
            tiletemp.Add(new SimpleTile(101));
            tiletemp.Add(new SimpleTile(102));
            tiletemp.Add(new SimpleTile(103));
            tiletemp.Add(new SimpleTile(104));
            tiletemp.Add(new SimpleTile(105));
            tiletemp.Add(new SimpleTile(106));
            tiletemp.Add(new SimpleTile(107));
            tiletemp.Add(new SimpleTile(108));
            tiletemp.Add(new SimpleTile(109));
            tiletemp.Add(new SimpleTile(110));
            tiletemp.Add(new SimpleTile(111));
            tiletemp.Add(new SimpleTile(112));
            tiletemp.Add(new SimpleTile(113));
            tiletemp.Add(new SimpleTile(114));
            tiletemp.Add(new SimpleTile(115));
            tiletemp.Add(new SimpleTile(116));
            tiletemp.Add(new SimpleTile(117));
            tiletemp.Add(new SimpleTile(118));
            tiletemp.Add(new SimpleTile(119));

            m_WorldMapTiles = new Tileset((TileBase[])tiletemp.ToArray(typeof(TileBase)), 32, 32, "WorldMapFrames");

            // UsableInventory has no empty tile. Code 0 is a drawn tile here, whereas it is
            // EmptyTile.Value in the other four sets.
            tiletemp = new ArrayList();
            // Codes 0 to 7 list frame 8 first and then the frame numbered like the code. Code 8
            // lists three frames: 8, 9 and 10.
            tiletemp.Add(new SimpleTile(new int[] { 8, 0 })); //0
            tiletemp.Add(new SimpleTile(new int[] { 8, 1 }));
            tiletemp.Add(new SimpleTile(new int[] { 8, 2 }));
            tiletemp.Add(new SimpleTile(new int[] { 8, 3 }));
            tiletemp.Add(new SimpleTile(new int[] { 8, 4 }));
            tiletemp.Add(new SimpleTile(new int[] { 8, 5 }));
            tiletemp.Add(new SimpleTile(new int[] { 8, 6 }));
            tiletemp.Add(new SimpleTile(new int[] { 8, 7 }));
            tiletemp.Add(new SimpleTile(new int[] { 8, 9, 10 }));
            // Codes 9 to 99 equal their frame numbers and take no membership. Frames 9 and 10
            // therefore appear alone here and also inside code 8.
            tiletemp.Add(new SimpleTile(9)); //9
            tiletemp.Add(new SimpleTile(10)); //10
            tiletemp.Add(new SimpleTile(11)); //11
            tiletemp.Add(new SimpleTile(12)); //12
            tiletemp.Add(new SimpleTile(13)); //13
            tiletemp.Add(new SimpleTile(14)); //14
            tiletemp.Add(new SimpleTile(15)); //15
            tiletemp.Add(new SimpleTile(16)); //16
            tiletemp.Add(new SimpleTile(17)); //17
            tiletemp.Add(new SimpleTile(18)); //18
            tiletemp.Add(new SimpleTile(19)); //19
            tiletemp.Add(new SimpleTile(20)); //20
            tiletemp.Add(new SimpleTile(21)); //21
            tiletemp.Add(new SimpleTile(22)); //22
            tiletemp.Add(new SimpleTile(23)); //23
            tiletemp.Add(new SimpleTile(24)); //24
            tiletemp.Add(new SimpleTile(25)); //25
            tiletemp.Add(new SimpleTile(26)); //26
            tiletemp.Add(new SimpleTile(27)); //27
            tiletemp.Add(new SimpleTile(28)); //28
            tiletemp.Add(new SimpleTile(29)); //29
            tiletemp.Add(new SimpleTile(30)); //30
            tiletemp.Add(new SimpleTile(31)); //31
            tiletemp.Add(new SimpleTile(32)); //32
            tiletemp.Add(new SimpleTile(33)); //33
            tiletemp.Add(new SimpleTile(34)); //34
            tiletemp.Add(new SimpleTile(35)); //35
            tiletemp.Add(new SimpleTile(36)); //36
            tiletemp.Add(new SimpleTile(37)); //37
            tiletemp.Add(new SimpleTile(38)); //38
            tiletemp.Add(new SimpleTile(39)); //39
            tiletemp.Add(new SimpleTile(40)); //40
            tiletemp.Add(new SimpleTile(41)); //41
            tiletemp.Add(new SimpleTile(42)); //42
            tiletemp.Add(new SimpleTile(43)); //43
            tiletemp.Add(new SimpleTile(44)); //44
            tiletemp.Add(new SimpleTile(45)); //45
            tiletemp.Add(new SimpleTile(46)); //46
            tiletemp.Add(new SimpleTile(47)); //47
            tiletemp.Add(new SimpleTile(48)); //48
            tiletemp.Add(new SimpleTile(49)); //49
            tiletemp.Add(new SimpleTile(50)); //50
            tiletemp.Add(new SimpleTile(51)); //51
            tiletemp.Add(new SimpleTile(52)); //52
            tiletemp.Add(new SimpleTile(53)); //53
            tiletemp.Add(new SimpleTile(54)); //54
            tiletemp.Add(new SimpleTile(55)); //55
            tiletemp.Add(new SimpleTile(56)); //56
            tiletemp.Add(new SimpleTile(57)); //57
            tiletemp.Add(new SimpleTile(58)); //58
            tiletemp.Add(new SimpleTile(59)); //59
            tiletemp.Add(new SimpleTile(60)); //60
            tiletemp.Add(new SimpleTile(61)); //61
            tiletemp.Add(new SimpleTile(62)); //62
            tiletemp.Add(new SimpleTile(63)); //63
            tiletemp.Add(new SimpleTile(64)); //64
            tiletemp.Add(new SimpleTile(65)); //65
            tiletemp.Add(new SimpleTile(66)); //66
            tiletemp.Add(new SimpleTile(67)); //67
            tiletemp.Add(new SimpleTile(68)); //68
            tiletemp.Add(new SimpleTile(69)); //69
            tiletemp.Add(new SimpleTile(70)); //70
            tiletemp.Add(new SimpleTile(71)); //71
            tiletemp.Add(new SimpleTile(72)); //72
            tiletemp.Add(new SimpleTile(73)); //73
            tiletemp.Add(new SimpleTile(74)); //74
            tiletemp.Add(new SimpleTile(75)); //75
            tiletemp.Add(new SimpleTile(76)); //76
            tiletemp.Add(new SimpleTile(77)); //77
            tiletemp.Add(new SimpleTile(78)); //78
            tiletemp.Add(new SimpleTile(79)); //79
            tiletemp.Add(new SimpleTile(80)); //80
            tiletemp.Add(new SimpleTile(81)); //81
            tiletemp.Add(new SimpleTile(82)); //82
            tiletemp.Add(new SimpleTile(83)); //83
            tiletemp.Add(new SimpleTile(84)); //84
            tiletemp.Add(new SimpleTile(85)); //85
            tiletemp.Add(new SimpleTile(86)); //86
            tiletemp.Add(new SimpleTile(87)); //87
            tiletemp.Add(new SimpleTile(88)); //88
            tiletemp.Add(new SimpleTile(89)); //89
            tiletemp.Add(new SimpleTile(90)); //90
            tiletemp.Add(new SimpleTile(91)); //91
            tiletemp.Add(new SimpleTile(92)); //92
            tiletemp.Add(new SimpleTile(93)); //93
            tiletemp.Add(new SimpleTile(94)); //94
            tiletemp.Add(new SimpleTile(95)); //95
            tiletemp.Add(new SimpleTile(96)); //96
            tiletemp.Add(new SimpleTile(97)); //97
            tiletemp.Add(new SimpleTile(98)); //98
            tiletemp.Add(new SimpleTile(99)); //99

            // Code 100 reads Counter.SelectedInventory through nine TileFrame entries with first
            // arguments 1 to 9. Entries 1 to 8 each show one frame, one lower than the argument (0
            // to 7), and entry 9 shows frames 9 and 10. Unlike codes 0 to 8, none of these entries
            // lists frame 8 first.
            tiletemp.Add(new AnimTile(Counter.SelectedInventory,
                new TileFrame(1, 0),new TileFrame(2,1),new TileFrame(3,2),
                new TileFrame(4, 3), new TileFrame(5, 4), new TileFrame(6, 5),
                new TileFrame(7, 6), new TileFrame(8, 7), new TileFrame(9, 9, 10)
            ));

            // Code 101 is frame 8 alone with a None membership; frame 8 is the one codes 0 to 8
            // all list first. UsableInventory ends with 102 tiles.
            tiletemp.Add(new SimpleTile(8, new TileCategorySimpleMembership(TileCategoryName.None)));

            m_UsableInventory = new Tileset((TileBase[])tiletemp.ToArray(typeof(TileBase)), 32, 32, "InventoryFrames");
        }

        /// <summary>
        /// Private, so the five tables built above are the only instances this file creates, and
        /// GetObjectData relies on that to find an index. The array reference is stored as given,
        /// so the static constructor's arrays are the live tables.
        /// </summary>
        private Tileset(TileBase[] tiles, short nTileWidth, short nTileHeight, string strFrameset)
        {
            m_arTiles = tiles;
            m_nTileWidth = nTileWidth;
            m_nTileHeight = nTileHeight;
            m_strFrameset = strFrameset;
        }

        /// <summary>
        /// Each property returns the same instance on every call. Reading any of them first runs
        /// the static constructor, so all five tables are built together.
        /// </summary>
        public static Tileset CoolText { get { return m_CoolText; } }
        public static Tileset FireText { get { return m_FireText; } }
        public static Tileset MainTiles { get { return m_MainTiles; } }
        public static Tileset WorldMapTiles { get { return m_WorldMapTiles; } }
        public static Tileset UsableInventory { get { return m_UsableInventory; } }

        /// <summary>
        /// Returns the tile stored at the given code, with no range check. A negative code, or one
        /// at or beyond TileCount, throws IndexOutOfRangeException from the array; for example,
        /// code 129 on MainTiles, whose codes end at 128.
        /// </summary>
        public TileBase this[int index]
        {
            get { return m_arTiles[index]; }
        }

        /// <summary>
        /// Set at construction and never changed: 11 by 15 for CoolText and FireText, 32 by 32 for
        /// the other three.
        /// </summary>
        public short TileWidth
        {
            get { return m_nTileWidth; }
        }
        public short TileHeight
        {
            get { return m_nTileHeight; }
        }
        /// <summary>
        /// One more than the highest valid code: 138 for CoolText, 129 for FireText, 129 for
        /// MainTiles, 120 for WorldMapTiles and 102 for UsableInventory.
        /// </summary>
        public int TileCount
        {
            get { return m_arTiles.Length; }
        }

        /// <summary>
        /// Called by a formatter when a Tileset is serialized. It writes no tiles, sizes or
        /// frameset name. Instead it changes the recorded type to TilesetRef and stores a single
        /// integer, so reading the stream back yields a TilesetRef built from that data, not a copy
        /// of the table.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, 
            System.Runtime.Serialization.StreamingContext context)
        {
            // SetType tells the formatter to construct a TilesetRef in place of a Tileset when the
            // stream is read back.
            info.SetType(typeof(TilesetRef));

            // Identity comparisons map the shared tables to 0 to 4 in the order CoolText,
            // FireText, MainTiles, WorldMapTiles, UsableInventory. The five are distinct objects,
            // so exactly one test matches for any instance this file creates. These numbers are
            // all the stream holds, so changing them changes which table a stored number stands
            // for.
            if (CoolText == this) info.AddValue("TilesetIndex", 0);
            if (FireText == this) info.AddValue("TilesetIndex", 1);
            if (MainTiles == this) info.AddValue("TilesetIndex", 2);
            if (WorldMapTiles == this) info.AddValue("TilesetIndex", 3);
            if (UsableInventory == this) info.AddValue("TilesetIndex", 4);
        }

        /// <summary>
        /// Looks up the images for this set on each call by passing the stored frameset name and
        /// the caller's Display to Frameset.GetFrameset. Nothing is cached in Tileset, so repeated
        /// calls repeat that lookup.
        /// </summary>
        public Frameset GetFrameset(Display disp)
        {
            return Frameset.GetFrameset(m_strFrameset,disp);
        }
    }
}
