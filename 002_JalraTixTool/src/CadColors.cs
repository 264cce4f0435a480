/*
 * Named short values for AutoCAD Color Index entries, where 0 takes the color from the enclosing
 * block and 256 from the entity's layer.
 */
namespace JalraTix.Tool
{
    internal static class CadColors
    {
        public const short ByBlock = 0;

        public const short Red = 1;

        public const short Yellow = 2;

        public const short Green = 3;

        public const short Cyan = 4;

        public const short Blue = 5;

        public const short Magenta = 6;

        public const short White = 7;

        public const short DarkGray = 8;

        public const short Grip = 150;

        public const short ByLayer = 256;
    }
}
