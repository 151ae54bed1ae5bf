// Stand-in for ManicTime: the SDK types that src/ uses, and the tracker's start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Finkit.ManicTime.Shared.Plugins;
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;

namespace Finkit.ManicTime.Shared.Plugins
{
    public class PluginAttribute : Attribute { }

    public interface IServiceRegistry
    {
        void RegisterInstance<T>(T instance);
    }
}

namespace Finkit.ManicTime.Common.Win32.COM
{
    public static class ReflectionDynamicWrapperExtension
    {
        public static dynamic Wrap(this object value) => value;
    }
}

namespace ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking
{
    public class ApplicationInfo
    {
        public string ProcessName;

        public string GetProcessName() => Path.GetFileNameWithoutExtension(ProcessName);
    }

    public class DocumentInfo
    {
        public string Name;
        public string UniqueName;
        public DocumentTypes DocumentType;
    }

    public enum DocumentTypes { File }

    public enum DocumentCacheOption { KeepInCache }

    public class DocumentRetreiverAttribute : Attribute
    {
        public DocumentCacheOption DocumentCacheOption;
    }

    public interface IDocumentRetreiver
    {
        DocumentInfo GetDocument(ApplicationInfo application);
    }
}

namespace ManicTime.Client.Tracker.Win.EventTracking.Publishers.ApplicationTracking.Handlers.DocumentTracking
{
    public abstract class DocumentRetreiverBase : IDocumentRetreiver
    {
        public DocumentInfo GetDocument(ApplicationInfo application) =>
            CheckForProcess(application) ? GetDocumentInfo() : null;

        protected abstract bool CheckForProcess(ApplicationInfo application);

        protected abstract DocumentInfo GetDocumentInfo();
    }
}

namespace ManicTime
{
    public class Tracker : IServiceRegistry
    {
        public readonly List<IDocumentRetreiver> Retrievers = new List<IDocumentRetreiver>();

        public void RegisterInstance<T>(T instance)
        {
            if (typeof(T) == typeof(IDocumentRetreiver))
            {
                Retrievers.Add((IDocumentRetreiver)instance);
            }
        }

        public void Load(Assembly plugin)
        {
            foreach (Type type in plugin.GetTypes())
            {
                if (type.IsDefined(typeof(PluginAttribute), false))
                {
                    Activator.CreateInstance(type, this);
                }
            }
        }

        public static void Main(string[] args)
        {
            Tracker tracker = new Tracker();
            tracker.Load(Assembly.LoadFrom(args[0]));
            foreach (IDocumentRetreiver retriever in tracker.Retrievers)
            {
                try
                {
                    DocumentInfo document = retriever.GetDocument(new ApplicationInfo { ProcessName = args[1] });
                    Console.WriteLine(document == null ? "no document"
                        : document.Name + " " + document.UniqueName + " " + document.DocumentType);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }
    }
}
