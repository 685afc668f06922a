/*
 * Lists the six Android resource type names that GetResourceID accepts, and checks a name against
 * them.
 */
using System;

namespace GCloud
{
    class AndroidResourceType
    {
        public const string ID = "id";
        public const string Layout = "layout";
        public const string Drawable = "drawable";
        public const string Menu = "menu";
        public const string String = "string";
        public const string Style = "style";

        /// <summary>
        /// The match is exact and case-sensitive, so "Layout" or null returns false.
        /// </summary>
        public static bool Valied(string typeName)
        {
            return typeName == ID || typeName == Layout || typeName == Drawable || typeName == Menu || typeName == String || typeName == Style;
        }
    }
}
