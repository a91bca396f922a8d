/*
 * Finds and instantiates plugin types through reflection. EnumerateImplementedTypes picks the
 * public classes of an assembly that are assignable to T, and LoadImplementedTypes creates each of
 * them with its parameterless constructor. ContainsImplementedType checks a file for such a class
 * by loading it through a proxy created in a temporary AppDomain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace AccessDataConverter.Helpers
{
    public static class PluginLoader
    {
        private class AssemblyProxy : MarshalByRefObject
        {
            public Assembly LoadFile(string assemblyFilepath) => Assembly.LoadFile(assemblyFilepath);
        }

        public static IEnumerable<Type> EnumerateImplementedTypes<T>(this Assembly asm)
        {
            Type targetType = typeof(T);
            foreach (var t in asm.ExportedTypes)
            {
                // IsClass also admits abstract classes, and T itself matches when it is a class.
                if (t.IsClass && targetType.IsAssignableFrom(t))
                    yield return t;
            }
        }

        public static IEnumerable<T> LoadImplementedTypes<T>(this Assembly asm, bool ignoreError)
        {
            foreach (var t in asm.EnumerateImplementedTypes<T>())
            {
                T instance;
                try
                {
                    // A type that cannot be created, such as an abstract class or one without a
                    // public parameterless constructor, throws here. With ignoreError it is
                    // skipped; otherwise the exception is rethrown and enumeration stops.
                    instance = (T)Activator.CreateInstance(t);
                }
                catch
                {
                    if (ignoreError)
                        continue;
                    throw;
                }
                yield return instance;
            }
        }

        public static bool ContainsImplementedType<T>(string assemblyFilepath)
        {
            AppDomain tempDomain = AppDomain.CreateDomain("TempAssemblyPropDomain");
            try
            {
                var proxyType = typeof(AssemblyProxy);
                var proxy = (AssemblyProxy)tempDomain.CreateInstanceAndUnwrap(proxyType.Assembly.FullName, proxyType.FullName);
                var asm = proxy.LoadFile(assemblyFilepath);
                return asm.EnumerateImplementedTypes<T>().Any();
            }
            finally
            {
                // The temporary domain is unloaded whether the check returns or throws.
                AppDomain.Unload(tempDomain);
            }
        }
    }
}
