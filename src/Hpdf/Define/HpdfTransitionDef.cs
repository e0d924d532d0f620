/*
 * Integer codes for slide transitions, their direction and style sub types, and the kinds of
 * direction control. Transition codes fall into a basic range from 0 to 24, an extended range
 * above Transition_ExtType_Start, and a separate random code.
 */
namespace Hpdf.Define
{
    class HpdfTransitionDef
    {
        #region TransitionType
        /// <summary>
        /// Basic transitions run without gaps from 0 for none up to 24.
        /// </summary>
        public const int Transition_None = 0;
        public const int Transition_Push = 1;
        public const int Transition_Moveout = 2;
        public const int Transition_Sliden = 3;
        public const int Transition_Wipeout = 4;
        public const int Transition_Step = 5;
        public const int Transition_Mosaic = 6;
        public const int Transition_Vsplit = 7;
        public const int Transition_Hsplit = 8;
        public const int Transition_Fourboxwipe = 9;
        public const int Transition_Wave = 10;
        public const int Transition_Raidar = 11;
        public const int Transition_Dissolve = 12;
        public const int Transition_Fadein = 13;
        public const int Transition_Scatter = 14;
        public const int Transition_Cut = 15;
        public const int Transition_CutToBlack = 16;
        public const int Transition_Thread = 17;
        public const int Transition_Blinds = 18;
        public const int Transition_Brush = 19;
        public const int Transition_Iris = 20;
        public const int Transition_Diamond = 21;
        public const int Transition_Clockwise = 22;
        public const int Transition_Vtype = 23;
        public const int Transition_Square = 24;

        /// <summary>
        /// Every extended code is greater than this marker, from 4097 up to 4145.
        /// </summary>
        public const int Transition_ExtType_Start = 4096;
        public const int Transition_Spray = 4097;
        public const int Transition_Scale = 4098;
        public const int Transition_ScaleRotate = 4099;
        public const int Transition_Pivot = 4100;
        public const int Transition_Open = 4101;
        public const int Transition_Flip = 4102;
        public const int Transition_TileFlip = 4103;
        public const int Transition_Cube = 4104;
        public const int Transition_Reflection = 4105;
        public const int Transition_Swap = 4106;
        public const int Transition_Doorway = 4107;
        public const int Transition_RevolvingDoor = 4108;
        public const int Transition_Explosion = 4109;
        public const int Transition_Helix = 4110;
        public const int Transition_PageRoll = 4111;
        public const int Transition_PageFlip = 4112;
        public const int Transition_FilmEffect = 4113;
        public const int Transition_Curtain = 4114;
        public const int Transition_Character = 4115;
        public const int Transition_FadeColor = 4116;
        public const int Transition_ThemeBirthday = 4117;
        /// <summary>
        /// No name here takes 4118; the extended codes skip from 4117 to 4119, so code must not
        /// treat the range as unbroken.
        /// </summary>
        public const int Transition_ThemePetal = 4119;
        public const int Transition_ThemeBubble = 4120;
        public const int Transition_ThemeFallenleaves = 4121;
        public const int Transition_ThemeSnow = 4122;
        public const int Transition_ThemeMusic = 4123;
        public const int Transition_ThemeArt = 4124;
        public const int Transition_ThemeSnowFlake = 4125;
        public const int Transition_ThemeSmoke = 4126;
        public const int Transition_ThemeFlame = 4127;
        public const int Transition_Golddust = 4128;
        public const int Transition_WrinklePaper = 4129;
        public const int Transition_Crash = 4130;
        public const int Transition_CheckerBoard = 4131;
        public const int Transition_VaultDoor = 4132;
        public const int Transition_Demolish = 4133;
        public const int Transition_Sphere = 4134;
        public const int Transition_Shutter = 4135;
        public const int Transition_Gallery = 4136;
        public const int Transition_Flopone = 4137;
        public const int Transition_Floptwo = 4138;
        public const int Transition_Bookcase = 4139;
        public const int Transition_CounterClockwise = 4140;
        public const int Transition_Appear = 4141;
        public const int Transition_Ripple = 4142;
        public const int Transition_Vortex = 4143;
        public const int Transition_Fallover = 4144;
        public const int Transition_Drape = 4145;

        /// <summary>
        /// Random lies between the basic and extended ranges rather than inside either of them.
        /// </summary>
        public const int Transition_Random = 100;

        
        #endregion

        #region DirectionType
        /// <summary>
        /// The sub types form one sequence from 0 to 49 for all transitions rather than a separate
        /// list per transition.
        /// </summary>
        public enum TransitionSubType
        { 
            att_none = 0,
          	/// <summary>
          	/// Directions take 1 to 10, orientations 11 and 12, image colour variants 13 to 15 and
          	/// rotation senses 16 and 17.
          	/// </summary>
          	dir_left = 1,
          	dir_right = 2,
          	dir_up = 3,
          	dir_down = 4,
          	dir_leftdown = 5,
          	dir_leftup = 6,
          	dir_rightdown = 7,
          	dir_rightup = 8,
          	dir_in = 9,
          	dir_out = 10,
          	ori_horz = 11,
          	ori_vert = 12,
          	img_color = 13,
          	img_sepia = 14,
          	img_gray = 15,
          	rot_cw = 16,
          	rot_ccw = 17,
          	/// <summary>
          	/// Curtain variants take 18 to 24 and character variants 25 to 28.
          	/// </summary>
          	curtain_center_red = 18,
          	curtain_left_red = 19,
          	curtain_down_red = 20,
          	curtain_center_purple = 21,
          	curtain_left_purple = 22,
          	curtain_down_purple = 23,
          	curtain_kabuki = 24,
          	character_balloon = 25,
          	character_crab = 26,
          	character_bird = 27,
          	character_rikishi = 28,
          	/// <summary>
          	/// Scale variants take 29 to 32, and the pivot values 33 to 40 pair in or out with the
          	/// four corners.
          	/// </summary>
          	scaleup_cw = 29,
          	scaleup_out = 30,
          	scaledown_in = 31,
          	scaleup_ccw = 32,
          	pivotin_leftup = 33,
          	pivotin_leftdown = 34,
          	pivotin_rightup = 35,
          	pivotin_rightdown = 36,
          	pivotout_leftup = 37,
          	pivotout_leftdown = 38,
          	pivotout_rightup = 39,
          	pivotout_rightdown = 40,
          	/// <summary>
          	/// Soft and black variants use 41 to 44, and ripple positions use 45 to 49.
          	/// </summary>
          	soft_right = 41,
          	soft_left = 42,
          	black_right = 43,
          	black_left = 44,
          	ripple_center = 45,
          	ripple_leftdown = 46,
          	ripple_rightdown = 47,
          	ripple_rightup = 48,
          	ripple_leftup = 49,

          	/// <summary>
          	/// One past the last sub type, so it equals the count of values from 0 to 49 and can
          	/// bound loops or arrays over them.
          	/// </summary>
          	SubTypeEnd = 50
        };
        #endregion

        #region HpdfTransitionDirectionType
        /// <summary>
        /// These four codes are standalone constants, not members of TransitionSubType, and their
        /// values are not contiguous.
        /// </summary>
        public const int DirectionType_None = 0;
        public const int DirectionType_Edit = 8;
        public const int DirectionType_Color = 10;
        public const int DirectionType_Direction = 17;
        #endregion
    }
}
