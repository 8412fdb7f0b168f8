using System.Collections.Generic;
using System.Drawing;
using Raltanex.Common.CBO;

namespace Raltanex.Common.Types
{
    /// <summary>
    /// The base of the client's plug-ins. Each public subclass with a parameterless constructor in
    /// a DLL of the plug-ins folder gets a toolbar button.
    /// </summary>
    public abstract class ClientPlugin
    {
        public abstract Image ButtonIcon { get; }

        public abstract string ToolTipText { get; }

        /// <summary>
        /// Called when the user clicks the plug-in's button, with the listed and the selected
        /// members.
        /// </summary>
        public abstract void OnUserClick(List<Document> allDocuments, List<Document> selectedDocuments);

        /// <summary>
        /// Called before each insert; the plug-in may change the document's custom properties and
        /// the full-text keys, or refuse the insert by setting message.
        /// </summary>
        public virtual void BeforeInsert(bool isInsertingNewVersion, Document document, List<string> fullTextKeys, ref string message)
        {
        }

        /// <summary>
        /// Called once before a run of inserts starts.
        /// </summary>
        public virtual void InsertingStart()
        {
        }
    }
}
