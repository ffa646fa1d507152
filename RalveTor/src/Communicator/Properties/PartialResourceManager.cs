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

            var resMgr = new ResourceManager(type.Namespace + "." + className + ".Resources", type.Assembly);
            return resMgr.GetString(name);
        }

        public static string GetString(string nameSpace, string className, string name)
        {
            // get stack frame of the caller; the namespace is looked up in the caller's assembly
            var frame = new System.Diagnostics.StackFrame(1);
            var assembly = frame.GetMethod().ReflectedType.Assembly;

            var type = assembly.GetTypes().FirstOrDefault(r => r.Namespace == nameSpace);

            if (type != null)
            {
                var resMgr = new ResourceManager(nameSpace + "." + className + ".Resources", type.Assembly);
                return resMgr.GetString(name);
            }
            return name;
        }

        public static ResourceManager GetManager()
        {
            // get stack frame of the caller
            var frame = new System.Diagnostics.StackFrame(1);
            Type type = frame.GetMethod().ReflectedType;

            return new ResourceManager(type.FullName + ".Resources", type.Assembly);
        }

        public static ResourceManager GetManager(string className)
        {
            // get stack frame of the caller
            var frame = new System.Diagnostics.StackFrame(1);
            Type type = frame.GetMethod().ReflectedType;

            return new ResourceManager(type.Namespace + "." + className + ".Resources", type.Assembly);
        }

        public static ResourceManager GetManager(string nameSpace, string className)
        {
            // get stack frame of the caller; the namespace is looked up in the caller's assembly
            var frame = new System.Diagnostics.StackFrame(1);
            var assembly = frame.GetMethod().ReflectedType.Assembly;

            var type = assembly.GetTypes().FirstOrDefault(r => r.Namespace == nameSpace);

            if (type != null)
            {
                return new ResourceManager(nameSpace + "." + className + ".Resources", type.Assembly);
            }
            return null;
        }
    }
}
