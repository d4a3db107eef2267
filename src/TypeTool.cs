/*
 * Collects every type in T's assembly that has T somewhere in its base-class chain, walking
 * BaseType upward from each type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public class TypeTool
{
    public static List<Type> GetInhertClass<T>()
    {
        var types = Assembly.GetAssembly(typeof(T)).GetTypes();

        var rootType = typeof(T);
        var subclasses = new List<Type>();

        foreach (var type in types)
        {
            for (var parent = type.BaseType; parent != null; parent = parent.BaseType)
            {
                // Matches by simple Name only. Only the BaseType chain is followed, so
                // implementers of an interface T are never found, and T itself is not added.
                if (parent.Name == rootType.Name)
                {
                    var tmpType = type;
                    subclasses.Add(tmpType);
                    break;
                }
            }
        }
        return subclasses;
    }
}
