#region

using System;
using System.Linq;
using System.Resources;

#endregion

namespace RalveTor.Communicator.Properties
{
    public static class PartialResourceManager
    {
        public static string GetString(string name)
        {
            // get stack frame of the caller
            var frame = new System.Diagnostics.StackFrame(1);
            Type type = frame.GetMethod().ReflectedType;

            var resMgr = new ResourceManager(type.FullName + ".Resources", type.Assembly);
            return resMgr.GetString(name);
        }

        public static string GetString(string className, string name)
        {
            // get stack frame of the caller
            var frame = new System.Diagnostics.StackFrame(1);
            Type type = frame.GetMethod().ReflectedType;
            var clsName = type.Namespace;

            var resMgr = new ResourceManager(type.Namespace + "." + className + ".Resources", type.Assembly);
            return resMgr.GetString(name);
        }

        public static string GetString(string nameSpace, string className, string name)
        {
            // The className argument is loaded as an assembly name and is also joined straight to
            // nameSpace with no dot.
            var assembly = System.Reflection.Assembly.Load(className);

            var type = assembly.GetTypes().FirstOrDefault(r => r.Namespace == nameSpace);

            if (type != null)
            {
                var resMgr = new ResourceManager(nameSpace + className, type.Assembly);
                return resMgr.GetString(name);
            }
            return name;
        }

        public static ResourceManager GetManager()
        {
            // get stack frame of the caller
            var frame = new System.Diagnostics.StackFrame(1);
            Type type = frame.GetMethod().ReflectedType;

            var resMgr = new ResourceManager(type.FullName + ".Resources", type.Assembly);
            return resMgr;
        }

        public static ResourceManager GetManager(string className)
        {
            // get stack frame of the caller
            var frame = new System.Diagnostics.StackFrame(1);
            Type type = frame.GetMethod().ReflectedType;

            var resMgr = new ResourceManager(type.Namespace + "." + className + ".Resources", type.Assembly);
            return resMgr;
        }

        public static ResourceManager GetManager(string nameSpace, string className)
        {
            var assembly = System.Reflection.Assembly.Load(className);

            var type = assembly.GetTypes().FirstOrDefault(r => r.Namespace == nameSpace);

            if (type != null)
            {
                var resMgr = new ResourceManager(nameSpace + className, type.Assembly);
                return resMgr;
            }
            return null;
        }
    }
}
