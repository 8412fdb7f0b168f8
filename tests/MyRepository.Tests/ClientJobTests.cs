/*
 * Drives ClientLogic and the client forms end to end against a RepositoryServer on a free loopback
 * port. xUnit makes a new instance per test, so each test gets its own server, its own cache
 * folder under the temp path, and a client logged in as admin. Helpers build a Photos/Summer album
 * and insert members from files written into that cache folder. Some tests reopen the same cache
 * offline. Others reach private fields and methods of the forms by reflection, so they break if
 * those member names change.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Raltanex.Common.CBO;
using Raltanex.Common.Enums;
using Raltanex.Common.Types;
using Raltanex.MyRepositoryClient.Controls;
using Raltanex.MyRepositoryClient.Forms;
using Raltanex.MyRepositoryClient.Logic;
using Raltanex.MyRepositoryData;
using Raltanex.MyRepositoryData.Errors;
using Raltanex.MyRepositoryNetwork;
using Raltanex.MyRepositoryServer;
using Raltanex.Utils;
using Raltanex.Utils.Exceptions;
using Xunit;

namespace MyRepository.Tests
{
    /// <summary>
    /// A base of plug-ins, which the client cannot create, exported before the plug-in itself.
    /// </summary>
    public abstract class PluginBase : ClientPlugin
    {
    }

    /// <summary>
    /// Refuses to insert programs; a plug-in as the client loads it from its plug-ins folder.
    /// </summary>
    public class NoProgramsPlugin : PluginBase
    {
        public override Image ButtonIcon
        {
            get { return new Bitmap(16, 16); }
        }

        public override string ToolTipText
        {
            get { return "No programs"; }
        }

        public override void OnUserClick(List<Document> allDocuments, List<Document> selectedDocuments)
        {
        }

        /// <summary>
        /// Setting message is what refuses the insert. APluginCanRefuseAnInsert expects exactly
        /// this text, so setup.exe in album Summer gives "No programs in Summer". EndsWith(string)
        /// is case-sensitive, so a name ending in ".EXE" passes.
        /// </summary>
        public override void BeforeInsert(bool isInsertingNewVersion, Document document, List<string> fullTextKeys, ref string message)
        {
            if (document.Name.EndsWith(".exe"))
            {
                message = "No programs in " + document.AlbumName;
            }
        }
    }

    /// <summary>
    /// The client's jobs through ClientLogic, as the forms call it, against the server stand-in.
    /// </summary>
    public class ClientJobTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets Start take any free port, so no fixed port has to be free. Connect reads the
        /// port actually taken from server.Port, which Start has already updated.
        /// </summary>
        private readonly RepositoryServer server = new RepositoryServer(0, "admin", "secret", "Administrator");
        /// <summary>
        /// A new folder per test instance. It is the client's cache root, where WriteFile puts
        /// source files, and where the plug-in test makes its ClientPlugins folder.
        /// </summary>
        private readonly string cacheRoot = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        private readonly ClientLogic logic;

        /// <summary>
        /// The server must be started first: Connect needs its port, and the login happens inside
        /// StartService.
        /// </summary>
        public ClientJobTests()
        {
            server.Start();
            logic = Connect("secret", null);
        }

        /// <summary>
        /// The client is stopped before the server. The cache folder is deleted last and
        /// recursively, removing cached data and the written source files together.
        /// </summary>
        public void Dispose()
        {
            logic.StopService();
            server.Stop();
            Directory.Delete(cacheRoot, true);
        }

        /// <summary>
        /// BaseClientForm.CurrentClientLogic is static and is set before StartService. The forms
        /// created later therefore use the most recently connected client, even if that login
        /// failed.
        /// </summary>
        private ClientLogic Connect(string password, PluginContainer plugins)
        {
            ClientLogic connected = new ClientLogic(plugins);
            BaseClientForm.CurrentClientLogic = connected;
            connected.StartService("localhost", server.Port, new UserItem("admin", password), cacheRoot);
            return connected;
        }

        /// <summary>
        /// Creates public category Photos with album Summer, then reloads both lists before looking
        /// the album up by the id the insert returned. The paste test and the plug-in message
        /// depend on these two names.
        /// </summary>
        private AlbumItem NewAlbum()
        {
            uint categoryId = logic.InsertCategory(new CategoryItem { Name = "Photos", IsPublic = true });
            uint albumId = logic.InsertAlbum(new AlbumItem { CategoryId = categoryId, Name = "Summer" });
            logic.ReloadCategories();
            logic.ReloadAlbums();
            return logic.GetAlbumById(albumId);
        }

        /// <summary>
        /// Writing a second file under the same name replaces the first; the paste test reuses
        /// "plan.bin" this way.
        /// </summary>
        private string WriteFile(string name, byte[] content)
        {
            string file = Path.Combine(cacheRoot, name);
            File.WriteAllBytes(file, content);
            return file;
        }

        /// <summary>
        /// The command selects the server path: InsertAlbumMember adds a member, and InsertVersion
        /// adds a version to the member passed in. The last two arguments are always null here.
        /// </summary>
        private AlbumMember Insert(ClientLogic client, MptCommandsEnum command, AlbumMember member, string name, byte[] content)
        {
            return client.InsertAlbumMember(command, member, WriteFile(name, content), null, null);
        }

        private AlbumMember Insert(AlbumItem album, string name, byte[] content)
        {
            return Insert(logic, MptCommandsEnum.InsertAlbumMember, new AlbumMember { AlbumId = album.Id, Name = name }, name, content);
        }

        /// <summary>
        /// A blank bitmap of the given size, encoded as PNG. Tests can then check sizes after a
        /// rotation (40×20 becomes 20×40) without any image file of their own.
        /// </summary>
        private static byte[] Png(int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        [Fact]
        public void ConnectsAndReloadsTheRepository()
        {
            AlbumItem album = NewAlbum();
            logic.ReloadUsers();
            Assert.True(logic.Connected);
            Assert.Equal("admin", logic.LoggedUser.Identity.Name);
            Assert.Equal("Photos", logic.GetCategoryNameByAlbumId(album.Id));
            Assert.Equal(1, logic.GetAlbumsCountInCategory(album.CategoryId));
            // The activity entry is matched on "Administrator", the full name the server was built
            // with, not on the login "admin".
            Assert.Contains(logic.RetreiveServerActivity(), change => change.UserName.Contains("Administrator"));
        }

        [Fact]
        public void RefusesAWrongPassword()
        {
            // Connect throws before returning, so no second client is left to stop.
            Assert.Throws<AuthenticationException>(() => Connect("wrong", null));
        }

        [Fact]
        public void ChangesTheFullNameAndPasswordOfTheLoggedUser()
        {
            logic.ReloadUsers();
            // The new user carries the logged user's Id so the update targets the admin account.
            // Afterwards the old password is refused and the new one accepted, and that extra
            // client is stopped at once.
            logic.UpdateUser(new UserItem("admin", "newer") { Id = logic.LoggedUser.Id, FullName = "Jana Admin" }, true);
            logic.ReloadUsers();
            Assert.Equal("Jana Admin", logic.LoggedUser.FullName);
            Assert.Throws<AuthenticationException>(() => Connect("secret", null));
            Connect("newer", null).StopService();
        }

        [Fact]
        public void StartsOfflineFromTheCacheOfAnEarlierSession()
        {
            // The online session loads users, custom properties and the album's members before
            // stopping. The offline session then reads these from cacheRoot.
            AlbumItem album = NewAlbum();
            Insert(album, "a.txt", Encoding.UTF8.GetBytes("cached"));
            logic.ReloadUsers();
            logic.ReloadCustomProperties();
            logic.RetreiveAlbumMembers(album);
            logic.StopService();

            ClientLogic offline = new ClientLogic(null);
            // A wrong password is refused offline too, with the same AuthenticationException as
            // online.
            Assert.Throws<AuthenticationException>(() => offline.StartService_Offline(new UserItem("admin", "wrong"), cacheRoot, ClientLogic.RepositoryIdentity));
            offline.StartService_Offline(new UserItem("admin", "secret"), cacheRoot, ClientLogic.RepositoryIdentity);
            offline.ReloadCategories();
            offline.ReloadAlbums();
            Assert.False(offline.Connected);
            Assert.Equal("a.txt", ((AlbumMember)offline.RetreiveAlbumMembers(offline.GetAlbumById(album.Id))[0]).Name);
        }

        [Fact]
        public void InsertsUpdatesAndRemovesCategoriesAlbumsAndMembers()
        {
            AlbumItem album = NewAlbum();
            logic.InsertCategory(new CategoryItem { Name = "Work" });
            logic.ReloadCategories();
            // Index 1 is Work, because the list holds Photos first and Work second.
            CategoryItem other = (CategoryItem)logic.Categories[1];
            other.Comment = "Office";
            Assert.Equal("Office", logic.UpdateCategory(other).Comment);
            album.Name = "Winter";
            Assert.Equal("Winter", logic.UpdateAlbum(album).Name);
            album.CategoryId = other.Id;
            Assert.Equal(other.Id, logic.UpdateCategoryOfAlbum(album).CategoryId);

            AlbumMember member = Insert(album, "notes.txt", Encoding.UTF8.GetBytes("text"));
            // InsertOnlyToRepository with a null file path records a member without content, so
            // its FileSize is 0.
            AlbumMember withoutFile = logic.InsertAlbumMember(MptCommandsEnum.InsertOnlyToRepository, new AlbumMember { AlbumId = album.Id, Name = "later.doc" }, null, null, null);
            Assert.Equal(0, withoutFile.FileSize);
            member.Comment = "draft";
            Assert.Equal("draft", logic.UpdateAlbumMember(member).Comment);
            logic.RemoveAlbumMember(member);
            // Removing notes.txt leaves only later.doc in the album.
            Assert.Equal(new[] { "later.doc" }, logic.RetreiveAlbumMembers(album).Values.Cast<AlbumMember>().Select(m => m.Name));

            logic.RemoveAlbum(album);
            logic.RemoveCategoryItem(other);
            logic.ReloadCategories();
            logic.ReloadAlbums();
            // Removing the album and then Work leaves only Photos. Asking for the members of the
            // removed album then raises NoticeException.
            Assert.Single(logic.Categories);
            Assert.Empty(logic.Albums);
            Assert.Throws<NoticeException>(() => logic.RetreiveAlbumMembers(album));
        }

        [Fact]
        public void UpdatesAndRemovesACustomProperty()
        {
            logic.InsertCustomProperty(new CustomPropertyInfo { Name = "Place", Type = TypeCode.String });
            logic.ReloadCustomProperties();
            CustomPropertyInfo place = logic.CustomProperties.Single();
            // The update reuses the existing Id and TimeStamp, so the rename changes the same
            // property; Single after the reload confirms that no second one was added.
            logic.UpdateCustomProperty(new CustomPropertyInfo { Id = place.Id, TimeStamp = place.TimeStamp, Name = "City", Type = TypeCode.String });
            logic.ReloadCustomProperties();
            Assert.Equal("City", logic.CustomProperties.Single().Name);
            logic.RemoveCustomProperty(logic.CustomProperties.Single());
            logic.ReloadCustomProperties();
            Assert.Empty(logic.CustomProperties);
        }

        [Fact]
        public void MultiEditSetsACustomPropertyOnTheChosenMembersOnly()
        {
            AlbumItem album = NewAlbum();
            ushort place = logic.InsertCustomProperty(new CustomPropertyInfo { Name = "Place", Type = TypeCode.String });
            List<AlbumMember> chosen = new List<AlbumMember> { Insert(album, "a.txt", new byte[] { 1 }), Insert(album, "b.txt", new byte[] { 2 }) };
            Insert(album, "c.txt", new byte[] { 3 });
            // Only a.txt and b.txt get a Place value. UpdateAlbumMembers answers with the two
            // members it updated.
            chosen.ForEach(member => member.CustomProperties[place] = "Paris");
            Assert.Equal(2, logic.UpdateAlbumMembers(chosen).Count);
            // c.txt has no entry for the key, which the projection turns into null. The expected
            // order a, b, c relies on members coming back in the order they were inserted.
            Assert.Equal(new object[] { "Paris", "Paris", null },
                logic.RetreiveAlbumMembers(album).Values.Cast<AlbumMember>().Select(member => member.CustomProperties.ContainsKey(place) ? member.CustomProperties[place] : null));
        }

        [Fact]
        public void NewVersionBecomesCurrentAndAnOlderOneCanBeMadeCurrentAgain()
        {
            AlbumItem album = NewAlbum();
            // 150000 random bytes from the fixed seed 7, so the run is repeatable and version 1
            // differs from version 2 ("two").
            byte[] one = new byte[150000];
            new Random(7).NextBytes(one);
            AlbumMember member = Insert(album, "plan.bin", one);
            member = Insert(logic, MptCommandsEnum.InsertVersion, member, "plan.bin", Encoding.UTF8.GetBytes("two"));
            Assert.Equal(2, member.LastVersionNumber);
            Assert.Equal(2, member.CurrentVersionNumber);
            // Version 1 can still be fetched with its exact bytes after version 2 becomes current.
            Assert.Equal(one, File.ReadAllBytes(logic.RetreiveAlbumMemberFile(member, 1, null, false)));
            member.CurrentVersionNumber = 1;
            member = logic.UpdateCurrentVersionOfAlbumMember(member);
            Assert.Equal(1, member.CurrentVersionNumber);
            // Making version 1 current again also restores its size, 150000 bytes, on the member.
            Assert.Equal(one.Length, member.FileSize);

            // A file pasted onto the member, as a new version that the user declines, is not
            // taken, so the paste does not delete a cut source; one that the user takes is the
            // member's current version in the album's local cache too.
            using (MainClientForm form = new MainClientForm())
            using (Timer answer = new Timer { Interval = 200 })
            {
                // The private tree is filled by hand instead of by loading the form: the category
                // and album nodes carry their items as Tags, and the album node is selected. The
                // list item carries the member.
                TreeView tree = (TreeView)typeof(MainClientForm).GetField("treeViewAlbums", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                TreeNode category = tree.Nodes.Add("Photos");
                category.Tag = logic.GetCategoryById(album.CategoryId);
                category.Nodes.Add(album.Name).Tag = album;
                tree.SelectedNode = category.Nodes[0];
                ListViewItem item = form.listViewAlbumMembers.Items.Add(member.Name);
                item.Tag = member;
                // The first paste is answered with Cancel and the second with OK. The handler
                // reads reply when it runs, so changing the variable changes the answer.
                DialogResult reply = DialogResult.Cancel;
                // A Windows Forms Timer ticks on the UI thread, here while the paste's modal
                // dialog runs its message loop. Every open form except the main one gets reply as
                // its DialogResult, which closes a modal dialog. The timer stops once it has
                // answered one, so it is started again before the second paste.
                answer.Tick += delegate
                {
                    List<Form> dialogs = Application.OpenForms.Cast<Form>().Where(open => open != form).ToList();
                    dialogs.ForEach(open => open.DialogResult = reply);
                    if (dialogs.Count > 0)
                        answer.Stop();
                };
                answer.Start();
                DataObject pasted = new DataObject(DataFormats.FileDrop, new[] { WriteFile("plan.bin", new byte[] { 3 }) });
                MethodInfo paste = typeof(MainClientForm).GetMethod("PasteToListView", BindingFlags.NonPublic | BindingFlags.Instance);
                // The declined paste returns null, so nothing is taken.
                Assert.Null(paste.Invoke(form, new object[] { pasted, item }));
                // Before the second paste, the form gets a plug-in container over cacheRoot and
                // the album's current members. The declined paste ran without either.
                BaseClientForm.PluginContainer = new PluginContainer(cacheRoot, form);
                logic.ReloadCustomProperties();
                form.currentAlbumMembers = logic.RetreiveAlbumMembers(album);
                reply = DialogResult.OK;
                answer.Start();
                Assert.NotNull(paste.Invoke(form, new object[] { pasted, item }));
                // The member had versions 1 and 2 with 1 current. The accepted paste adds version
                // 3, and the album's local file cache shows it as current.
                Assert.Equal(3, ((AlbumMember)logic.FileCache.GetAlbumMembers(album.Id)[member.Id]).CurrentVersionNumber);
            }
        }

        [Fact]
        public void SearchesByConditionsOnlineAndOffline()
        {
            AlbumItem album = NewAlbum();
            Insert(album, "beach.png", Png(4, 4));
            Insert(album, "notes.txt", Encoding.UTF8.GetBytes("x"));
            logic.ReloadUsers();
            logic.ReloadCustomProperties();
            logic.RetreiveAlbumMembers(album);
            AlbumMemberSearcher searcher = new AlbumMemberSearcher();
            // The criterion ".PNG" matches beach.png, which shows that EndsWith ignores case.
            searcher.AddCriterium("Name", (int)IntegratedPropertyEnum.Name, ".PNG", SearchOperatorEnum.EndsWith);
            int limit;
            Assert.Equal("beach.png", ((AlbumMember)logic.Search(searcher, out limit)[0]).Name);

            logic.StopService();
            ClientLogic offline = new ClientLogic(null);
            offline.StartService_Offline(new UserItem("admin", "secret"), cacheRoot, ClientLogic.RepositoryIdentity);
            offline.ReloadAlbums();
            // Offline, the search runs over the cache filled by RetreiveAlbumMembers before
            // stopping, and finds the same single member.
            OrderedDictionary found = offline.Search(searcher, out limit);
            Assert.Single(found);
        }

        [Fact]
        public void SearchesTheFullTextOfNamesAndTexts()
        {
            AlbumItem album = NewAlbum();
            AlbumMember report = Insert(album, "Report.txt", Encoding.UTF8.GetBytes("Quarterly figures"));
            Insert(album, "other.txt", Encoding.UTF8.GetBytes("nothing"));
            int limit;
            // "FIGURES report" matches Report.txt through its text (Quarterly figures) and its
            // name, regardless of case. other.txt matches neither word.
            var found = logic.SearchFulltext("FIGURES report", out limit);
            Assert.Equal(new[] { report.Id }, found.Keys);
            Assert.Equal(new short[] { 1 }, found[report.Id].SecondObject);
        }

        [Fact]
        public void AppendsFetchesAndRemovesAVoiceComment()
        {
            AlbumMember member = Insert(NewAlbum(), "a.txt", new byte[] { 1 });
            // The voice file goes through the server's AppendVoiceComment path, which reads a
            // single content frame after the acknowledgement.
            member = logic.AppendVoiceComment(member, WriteFile("voice.wav", new byte[] { 5, 6, 7 }), null);
            Assert.True(member.HasVoiceComment);
            // Fetched back, the comment has the same three bytes. Removing it clears
            // HasVoiceComment on the member that is returned.
            Assert.Equal(new byte[] { 5, 6, 7 }, File.ReadAllBytes(logic.RetreiveVoiceComment(member, null)));
            Assert.False(logic.RemoveVoiceComment(member).HasVoiceComment);
        }

        [Fact]
        public void RotatingAPictureMakesANewVersion()
        {
            AlbumMember member = Insert(NewAlbum(), "tall.png", Png(40, 20));
            // Rotate90FlipNone swaps the sides, 40×20 to 20×40, and the result is stored as
            // version 2.
            member = logic.RotateFlipImage(member, RotateFlipType.Rotate90FlipNone);
            Assert.Equal(2, member.CurrentVersionNumber);
            using (Image rotated = Image.FromFile(Path.GetFullPath(logic.RetreiveAlbumMemberFile(member, member.CurrentVersionNumber, null, false))))
            {
                Assert.Equal(new Size(20, 40), rotated.Size);
            }
            // The thumb of version 1 keeps the original 40×20, so the earlier version is left
            // untouched.
            Assert.Equal(new Size(40, 20), logic.RetreiveThumb(member, 1, "Thumb").Size);
        }

        [Fact]
        public void FileDetailsOfAPictureGiveItsSizeAndDimensions()
        {
            byte[] picture = Png(40, 20);
            AlbumMember member = Insert(NewAlbum(), "wide.png", picture);
            string[] values = logic.RetreiveFileDetailInfo(member).Details.Select(detail => detail.SecondObject).ToArray();
            // The size detail starts with the byte count formatted with N0 in the current culture
            // and then a space; a 1234-byte file gives "1,234 " under an English culture.
            Assert.Contains(values, value => value.StartsWith(picture.Length.ToString("N0") + " "));
            // The dimensions detail must be 40, then one or more non-digits, then 20, whatever
            // separator the client uses.
            Assert.Contains(values, value => Regex.IsMatch(value, @"^40\D+20$"));
        }

        [Fact]
        public void TheImageBrowserShowsOriginalsAndIgnoresNextWhileOneDownloads()
        {
            AlbumItem album = NewAlbum();
            byte[] picture;
            using (Bitmap bitmap = new Bitmap(600, 600))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Bmp);
                picture = stream.ToArray();
            }
            AlbumMember first = Insert(album, "first.bmp", picture);
            AlbumMember second = Insert(album, "second.bmp", picture);
            // Only the second member's version 1 is fetched into the cache before the browser
            // opens.
            logic.RetreiveAlbumMemberFile(second, 1, null, false);
            using (ListView list = new ListView())
            {
                list.Items.Add(first.Name).Tag = first;
                list.Items.Add(second.Name).Tag = second;
                using (BrowserForm browser = new BrowserForm(list))
                {
                    Func<string, object> field = name => typeof(BrowserForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(browser);
                    browser.Show();
                    // DoEvents lets the shown browser process its pending messages before the
                    // buttons are used.
                    Application.DoEvents();
                    ((ToolStripButton)field("tsOriginalFile")).Checked = true;
                    // Next, clicked while the original is downloaded again, is ignored.
                    bool clicked = false;
                    ((Control)field("pictureBox")).Paint += delegate
                    {
                        // Next is clicked only once, and only from a paint that happens while
                        // isDownloading is set.
                        if (!clicked && (bool)field("isDownloading"))
                        {
                            clicked = true;
                            ((Button)field("btnRight")).PerformClick();
                        }
                    };
                    ((ToolStripButton)field("tsReloadImage")).PerformClick();
                    // clicked being true shows the picture box painted during the download that
                    // the reload started. The browser still showing first.bmp at full 600×600
                    // shows that the Next click was ignored.
                    Assert.True(clicked);
                    Assert.Equal(first.Name, browser.Text);
                    Assert.Equal(new Size(600, 600), ((PictureBox)field("pictureBox")).Image.Size);
                }
            }
        }

        [Fact]
        public void APluginCanRefuseAnInsert()
        {
            string folder = Path.Combine(cacheRoot, "ClientPlugins");
            Directory.CreateDirectory(folder);
            // The test assembly itself is copied into the plug-ins folder as NoPrograms.dll.
            // PluginContainer loads it from there, and the toolbar check finds the
            // NoProgramsPlugin button by its tooltip.
            File.Copy(typeof(NoProgramsPlugin).Assembly.Location, Path.Combine(folder, "NoPrograms.dll"));
            AlbumItem album = NewAlbum();
            using (MainClientForm form = new MainClientForm())
            {
                ClientLogic withPlugins = Connect("secret", new PluginContainer(folder, form));
                withPlugins.ReloadCategories();
                withPlugins.ReloadAlbums();
                Assert.Contains(form.tsPlugins.Items.Cast<ToolStripItem>(), button => button.ToolTipText == "No programs");
                // setup.exe is refused with the plug-in's message. ok.txt is accepted, and Single
                // shows that the refused member never reached the album.
                NoticeException refusal = Assert.Throws<NoticeException>(() => Insert(withPlugins, MptCommandsEnum.InsertAlbumMember, new AlbumMember { AlbumId = album.Id, Name = "setup.exe" }, "setup.exe", new byte[] { 1 }));
                Assert.Equal("No programs in Summer", refusal.Message);
                Insert(withPlugins, MptCommandsEnum.InsertAlbumMember, new AlbumMember { AlbumId = album.Id, Name = "ok.txt" }, "ok.txt", new byte[] { 1 });
                Assert.Single(withPlugins.RetreiveAlbumMembers(album));
            }
        }

        [Fact]
        public void SearchRowsBecomeCriteriaAndABadNumberIsRefused()
        {
            logic.InsertCustomProperty(new CustomPropertyInfo { Name = "Rating", Type = TypeCode.Double });
            logic.ReloadCustomProperties();
            logic.ReloadCategories();
            using (Form host = new Form())
            {
                SearchConditionUserControl conditions = new SearchConditionUserControl();
                host.Controls.Add(conditions);
                host.Show();
                ComboBox property = conditions.Controls.OfType<ComboBox>().First();
                // The last entry in the combo is expected to be Rating, the only custom property;
                // the assertion on the criterion's property name checks this.
                property.SelectedIndex = property.Items.Count - 1;
                TextBox value = conditions.Controls.OfType<TextBox>().Last();
                AlbumMemberSearcher searcher = new AlbumMemberSearcher();
                value.Text = "high";
                // "high" is not a Double, so building the criteria throws a NoticeException whose
                // message names the property.
                Assert.Contains("Rating", Assert.Throws<NoticeException>(() => conditions.SetAlbumMemberSearcher(searcher)).Message);
                value.Text = "4.5";
                conditions.SetAlbumMemberSearcher(searcher);
                // "4.5" becomes one criterion whose value is the Double 4.5.
                Assert.Equal(4.5, searcher.searchCriteria.Single().Value);
                Assert.Equal("Rating", ((CustomPropertyInfo)searcher.searchCriteria[0].Property).Name);
            }
        }
        [Fact]
        public void CustomPropertyValuesAreCheckedAgainstTheirTypeAndExpression()
        {
            CustomPropertyInfo place = new CustomPropertyInfo { Id = 1, Name = "Place", Type = TypeCode.String, RegularExpression = "^[A-Z]" };
            CustomPropertyInfo rating = new CustomPropertyInfo { Id = 2, Name = "Rating", Type = TypeCode.Double };
            AlbumMember member = new AlbumMember();
            // The member starts with Rating = 1.0 under key 2, the Id given to rating.
            member.CustomProperties[2] = 1.0;
            using (CustomPropertiesUserControl editor = new CustomPropertiesUserControl { ShowCheckBoxes = true })
            {
                editor.LoadCustomProperties(new List<CustomPropertyInfo> { place, rating }, member);
                // The text boxes follow the order of the list passed to LoadCustomProperties:
                // Place first, then Rating.
                TextBox[] values = editor.Controls.OfType<TextBox>().ToArray();
                values[0].Text = "paris";
                // "paris" fails the expression ^[A-Z], which needs a capital first letter. "Paris"
                // passes.
                Assert.False(editor.ValidateAll());
                values[0].Text = "Paris";
                values[1].Text = "four";
                // "four" is not a Double, so validation fails again. "4" passes.
                Assert.False(editor.ValidateAll());
                values[1].Text = "4";
                Assert.True(editor.ValidateAll());
                editor.SetProperties(member);
                Assert.Equal("Paris", member.CustomProperties[1]);
                // SetProperties writes the text as the property's type, so "4" is stored as 4.0,
                // replacing the earlier 1.0.
                Assert.Equal(4.0, member.CustomProperties[2]);
            }
        }
    }
}
