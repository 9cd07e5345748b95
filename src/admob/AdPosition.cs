/*
 * Integer codes for where an ad is placed on screen. ABSOLUTE is 0, and the nine anchors then run
 * row by row from top left, 1, to bottom right, 9.
 */
namespace admob
{
    public class AdPosition
    {    
        public static readonly int ABSOLUTE = 0;
        public static readonly int TOP_LEFT = 1;
        public static readonly int TOP_CENTER = 2;
        public static readonly int TOP_RIGHT = 3;
        public static readonly int MIDDLE_LEFT = 4;
        public static readonly int MIDDLE_CENTER = 5;
        public static readonly int MIDDLE_RIGHT = 6;
        public static readonly int BOTTOM_LEFT = 7;
        public static readonly int BOTTOM_CENTER = 8;
        public static readonly int BOTTOM_RIGHT = 9;
    }
}
