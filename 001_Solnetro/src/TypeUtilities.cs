/*
 * Finds the most derived class shared by a set of objects or types and builds a List of that
 * element type by reflection. CreateDynamicallyTypedList takes the common type from
 * GetCommonBaseClass, constructs the List, and adds each source item through the reflected Add
 * method, so the result has a precise element type that is not known at compile time.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace Solnetro
{
    public class TypeUtilities
    {
        public static IEnumerable CreateDynamicallyTypedList(IEnumerable source)
        {
            Type listType = GetCommonBaseClass(source);
            Type constructedListType = typeof(List<>).MakeGenericType(listType);
            MethodInfo addMethod = constructedListType.GetMethod("Add");

            object constructedList = constructedListType.GetConstructor(Type.EmptyTypes).Invoke(null);
            foreach (object obj in source)
            {
                addMethod.Invoke(constructedList, new[] { obj });
            }

            return (IEnumerable)constructedList;
        }

        public static Type GetCommonBaseClass(IEnumerable e)
        {
            Type[] types = e.Cast<object>().Select(o => o.GetType()).ToArray();
            return GetCommonBaseClass(types);
        }

        /// <summary>
        /// An empty array gives object. Otherwise the result widens step by step: for string then
        /// int, int cannot take a string, so ret climbs from string to its base type, object.
        /// </summary>
        public static Type GetCommonBaseClass(Type[] types)
        {
            if (types.Length == 0)
                return typeof(object);

            Type ret = types[0];

            for (int i = 1; i < types.Length; ++i)
            {
                if (types[i].IsAssignableFrom(ret))
                    ret = types[i];
                else
                {
                    while (!ret.IsAssignableFrom(types[i]))
                        ret = ret.BaseType;
                }
            }

            return ret;
        }
    }
}
