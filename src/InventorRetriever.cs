/*
 * Reports which file is open in a running Inventor instance. The base class first calls the
 * process check, which matches only the Inventor process name, ignoring case. The retriever then
 * reads the active document's full path through the running COM application object and returns it
 * as a file document. The COM reference is released on every exit path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

using Finkit.ManicTime.Common.Win32.COM;

using ManicTime.Client.Tracker;
using ManicTime.Client.Tracker.EventTracking.Publishers.ApplicationTracking;
using ManicTime.Client.Tracker.Win.EventTracking.Publishers.ApplicationTracking.Handlers.DocumentTracking;

namespace Plugins.AutoDeskInventor
{
    [DocumentRetreiver(DocumentCacheOption = DocumentCacheOption.KeepInCache)]
    public class InventorRetriever : DocumentRetreiverBase
    {
        private readonly Dictionary<string, DocumentInfo> _cache = new Dictionary<string, DocumentInfo>();
        
        private const uint RetryLater = 0x8001010A;

        protected override Boolean CheckForProcess(ApplicationInfo application)
        {
            return string.Equals(application.GetProcessName(), "Inventor",
                StringComparison.OrdinalIgnoreCase);
        }

        protected override DocumentInfo GetDocumentInfo()
        {
            dynamic inventorApp = null;
            try
            {
                // Throws when no Inventor instance is registered as running; there is no catch, so
                // the exception leaves the method.
                inventorApp = Marshal.GetActiveObject("Inventor.Application");

                dynamic document = ReflectionDynamicWrapperExtension.Wrap(inventorApp).ActiveDocument;
                dynamic path = document == null ? null : ReflectionDynamicWrapperExtension.Wrap(document).FullFileName;

                // A missing active document and an empty path both end here with null.
                if (string.IsNullOrEmpty(path))
                {
                    return null;
                }

                DocumentInfo info = new DocumentInfo();
                // For a path such as C:\Parts\bracket.ipt, Name becomes bracket.ipt and UniqueName
                // keeps the full path.
                info.Name = Path.GetFileName(path);
                info.UniqueName = path;
                info.DocumentType = DocumentTypes.File;

                return info;

            }
            finally
            {
                // The reference stays null if GetActiveObject threw, so there is nothing to
                // release.
                if (inventorApp != null)
                {
                    Marshal.FinalReleaseComObject(inventorApp);
                }
            }
        }
    }
}
