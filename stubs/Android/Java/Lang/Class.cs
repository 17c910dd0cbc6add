// Stand-in for Java.Lang.Class: the class name Android knows a component by.
using System;

namespace Java.Lang
{
    public sealed class Class
    {
        private Class(Type type)
        {
            Name = type.FullName;
        }

        public string Name { get; }

        public static Class FromType(Type type)
        {
            return new Class(type);
        }
    }
}
