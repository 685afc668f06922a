/*
 * Creates default instances of a runtime type, or of a generic list's item type.
 */
using System;
using System.Reflection;

namespace GCloud
{
    public class BasicClassTypeUtil
    {
        public static Object CreateObject<T>()
        {
            System.Type type = typeof(T);
            return CreateObject(type);
        }

        public static Object CreateObject(System.Type type)
        {
            try
            {
                string name = type.ToString();
                // string has no parameterless constructor, so Activator.CreateInstance would
                // throw; an empty string is returned instead.
                if (name == "System.String")
                {
                    return string.Empty;
                }

                return System.Activator.CreateInstance(type);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static Object CreateListItem(System.Type typeList)
        {
            // Takes the first generic argument, so List<int> gives a boxed 0; a non-generic type
            // has no arguments and yields null.
            Type[] genericArgs = typeList.GetGenericArguments();
            if (null == genericArgs || genericArgs.Length <= 0)
            {
                return null;
            }
            return CreateObject(genericArgs[0]);
        }
    }
}
