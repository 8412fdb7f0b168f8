/*
 * Finds plugin classes in the DLLs of a folder, gives each one a toolbar button on the main form,
 * and passes document events on to the plugins. The constructor loads each *.dll and creates every
 * exported, non-abstract ClientPlugin subtype, keeping the instances in a static list. A button
 * click wraps all and the selected album members of the list view as Document objects and hands
 * both lists to that button's plugin. DoBeforeInsert and InsertingStart call the plugins in the
 * order they were loaded.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Raltanex.Utils.Exceptions;
using Raltanex.MyRepositoryClient.Forms;
using Raltanex.Common.CBO;
using Raltanex.Common.Types;


namespace Raltanex.MyRepositoryClient.Logic
{
    public class PluginContainer
    {
        MainClientForm mainClientForm;
        /// <summary>
        /// Static, so every PluginContainer shares one list; each constructor call replaces it, and
        /// it stays null until the first container is built.
        /// </summary>
        public static List<ClientPlugin> ClientPlugins { get; private set; }

        public PluginContainer(string pluginsFolder, MainClientForm mainClientForm)
        {
            ClientPlugins = new List<ClientPlugin>();
            this.mainClientForm = mainClientForm;
            // A missing folder leaves the list empty instead of throwing.
            if (Directory.Exists(pluginsFolder) == false)
                return;
            foreach (string file in Directory.GetFiles(pluginsFolder, "*.dll"))
            {
                // A failure while loading a DLL, listing its types or creating a plugin is
                // swallowed. Plugins from that DLL already added before the failure keep their
                // buttons, and the later ones are skipped.
                try
                {
                    Assembly dllInfo = Assembly.LoadFrom(file);
                    Type[] assemblyTypes = dllInfo.GetExportedTypes();
                    foreach (Type assemblyType in assemblyTypes)
                    {
                        // IsAssignableFrom also matches ClientPlugin itself and abstract
                        // subclasses, which cannot be created, so those are passed over.
                        if (typeof (ClientPlugin).IsAssignableFrom(assemblyType) && !assemblyType.IsAbstract)
                        {
                            // Needs a public parameterless constructor; if there is none, the
                            // exception goes to the catch below.
                            ClientPlugin plugin = (ClientPlugin)Activator.CreateInstance(assemblyType);
                            ToolStripButton tsBtn = new ToolStripButton(assemblyType.Name, plugin.ButtonIcon);
                            tsBtn.ToolTipText = plugin.ToolTipText;
                            // The plugin is stored in Tag so the one shared click handler can tell
                            // which plugin to call.
                            tsBtn.Tag = plugin;
                            tsBtn.Click += new EventHandler(tsBtn_Click);
                            tsBtn.DisplayStyle = ToolStripItemDisplayStyle.Image;
                            mainClientForm.tsPlugins.Items.Add(tsBtn);
                            ClientPlugins.Add(plugin);
                        }
                    }
                }
                catch
                { 
                    //do nothing
                }
            }
        }

        #region Event & Handler Methods
        void tsBtn_Click(object sender, EventArgs e)
        {
            // Each list item's Tag is cast to AlbumMember, so any item holding something else
            // makes the click throw.
            List<AlbumMember> albumMembers = mainClientForm.listViewAlbumMembers.Items.Cast<ListViewItem>().Select(item => (AlbumMember)item.Tag).ToList();
            List<AlbumMember> selectedAlbumMembers = mainClientForm.listViewAlbumMembers.SelectedItems.Cast<ListViewItem>().Select(item => (AlbumMember)item.Tag).ToList();

            // Every member's album and category are found by AlbumId, the file path is left null,
            // and the current client logic is passed in.
            List<Document> documents = albumMembers.Select(albumMember =>
                new Document(BaseClientForm.CurrentClientLogic.LoggedUser, albumMember, null,
                BaseClientForm.CurrentClientLogic.GetAlbumById(albumMember.AlbumId).Name,
                BaseClientForm.CurrentClientLogic.GetCategoryById(BaseClientForm.CurrentClientLogic.GetAlbumById(albumMember.AlbumId).CategoryId).Name,
                AlbumMember.WrapCustomProp(albumMember, BaseClientForm.CurrentClientLogic.CustomProperties), BaseClientForm.CurrentClientLogic)).ToList();


            List<Document> selectedDocuments = selectedAlbumMembers.Select(selectedAlbumMember =>
                new Document(BaseClientForm.CurrentClientLogic.LoggedUser, selectedAlbumMember, null,
                BaseClientForm.CurrentClientLogic.GetAlbumById(selectedAlbumMember.AlbumId).Name,
                BaseClientForm.CurrentClientLogic.GetCategoryById(BaseClientForm.CurrentClientLogic.GetAlbumById(selectedAlbumMember.AlbumId).CategoryId).Name,
                AlbumMember.WrapCustomProp(selectedAlbumMember, BaseClientForm.CurrentClientLogic.CustomProperties), BaseClientForm.CurrentClientLogic)).ToList();

            ((ClientPlugin)(((ToolStripButton)sender).Tag)).OnUserClick(documents, selectedDocuments);
        }
        #endregion Event & Handler Methods
        public void DoBeforeInsert(UserItem user, bool isInsertingNewVersion, AlbumMember albumMember, string filePath, List<string> fullTextKeys)
        {
            if (PluginContainer.ClientPlugins == null || PluginContainer.ClientPlugins.Count == 0)
                return;
            AlbumItem albumItem = BaseClientForm.CurrentClientLogic.GetAlbumById(albumMember.AlbumId);
            if (albumItem == null)
                return; //only proceed for a existed album
            CategoryItem catItem = BaseClientForm.CurrentClientLogic.GetCategoryById(albumItem.CategoryId);
            if (catItem == null)
                return;

            // Unlike the click handler, the document gets the file path and a null client logic.
            Document document = new Document(user, albumMember, filePath, albumItem.Name, catItem.Name,
                AlbumMember.WrapCustomProp(albumMember, BaseClientForm.CurrentClientLogic.CustomProperties), null);
            string msg = null;
            // One msg is shared by ref across the plugins. The first plugin that sets it stops the
            // loop with a NoticeException, so later plugins never run and the write-back below is
            // skipped.
            foreach (Raltanex.Common.Types.ClientPlugin plugin in PluginContainer.ClientPlugins)
            {
                plugin.BeforeInsert(isInsertingNewVersion, document, fullTextKeys, ref msg);
                if (string.IsNullOrEmpty(msg) == false)
                    throw new NoticeException(msg);
            }
            // Copies the custom-property values the plugins changed on the document back into
            // albumMember.
            AlbumMember.UnwrapCustomProp(albumMember, document);
        }

        public void InsertingStart()
        {
            // Unlike DoBeforeInsert, this does not check for a null list, so a container must
            // exist first.
            foreach (ClientPlugin plugin in ClientPlugins)
            {
                plugin.InsertingStart();
            }
        }
    }
}
