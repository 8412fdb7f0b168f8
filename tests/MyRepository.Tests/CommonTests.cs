/*
 * Unit tests for the common library: enum labels that follow the UI culture, album member search
 * with single criteria and with AND or OR joins, keyword extraction from text, media type
 * detection and thumbnail scaling, tree selection after a reload, and refusal of a badly signed
 * ticket. Each test builds its own objects. The culture test and the thumbnail test restore what
 * they change, so the tests do not depend on one another.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Raltanex.Common;
using Raltanex.Common.CBO;
using Raltanex.Common.Controls;
using Raltanex.Common.Enums;
using Raltanex.Common.Lexicon;
using Raltanex.Common.Types;
using Raltanex.MyRepositoryData;
using Raltanex.Utils;
using Raltanex.Utils.Security;
using Xunit;

namespace MyRepository.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Stub lookup passed to every search. It returns an album with the requested id and
        /// CategoryId 7, and it returns null for any category.
        /// </summary>
        private class Details : IGetDetailById
        {
            public AlbumItem GetAlbumById(uint albumId)
            {
                return new AlbumItem { Id = albumId, CategoryId = 7 };
            }

            public CategoryItem GetCategoryById(uint categoryId)
            {
                return null;
            }
        }

        [Fact]
        public void EnumLabelsFollowTheUiCulture()
        {
            // The current UI culture is saved so the finally block can put it back, whatever the
            // assertions do.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("sk-SK");
                var slovak = EnumDescriptor.EnumAsCollection<IntegratedPropertyEnum>();
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                var english = EnumDescriptor.EnumAsCollection<IntegratedPropertyEnum>();
                // Entry 7 has a Slovak label under sk-SK and "File size" under the invariant
                // culture, so the labels are looked up per call and not cached.
                Assert.Equal("Veľkosť súboru", slovak.Single(p => p.FirstObject == 7).SecondObject);
                Assert.Equal("File size", english.Single(p => p.FirstObject == 7).SecondObject);
                // The collection holds exactly the values 0 to 7, in ascending order.
                Assert.Equal(Enumerable.Range(0, 8), english.Select(p => p.FirstObject));
                // The expected label keeps its leading spaces, so the test compares it verbatim.
                Assert.Equal("   Starts with", EnumDescriptor.EnumAsCollection<SearchOperatorEnum>()[8].SecondObject);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void SearcherAppliesOperatorsOnIntegratedAndCustomProperties()
        {
            CustomPropertyInfo author = new CustomPropertyInfo { Id = 3, Name = "Author", Type = TypeCode.String };
            CustomPropertyInfo rating = new CustomPropertyInfo { Id = 4, Name = "Rating", Type = TypeCode.Double };
            AlbumMember member = new AlbumMember { Name = "Holiday.JPG", FileSize = 2048, LastVersionNumber = 2, DateOfInsertToSystem = new DateTime(2020, 5, 1, 10, 30, 15) };
            member.CustomProperties[3] = "Jana Nováková";
            member.CustomProperties[4] = 4.5;

            // Each call builds a fresh searcher with one criterion, so criteria from earlier
            // asserts never pile up.
            Func<object, object, SearchOperatorEnum, bool, bool> matches = (property, value, op, caseSensitive) =>
            {
                AlbumMemberSearcher searcher = new AlbumMemberSearcher { CaseSensitiveSearch = caseSensitive };
                searcher.AddCriterium("c", property, value, op);
                return searcher.EvaulateSearch(member, new Details());
            };
            Assert.True(matches(1, "holiday", SearchOperatorEnum.StarstWith, false));
            // The same prefix fails once CaseSensitiveSearch is on, because the stored name starts
            // with "Holiday".
            Assert.False(matches(1, "holiday", SearchOperatorEnum.StarstWith, true));
            Assert.True(matches(1, ".jpg", SearchOperatorEnum.EndsWith, false));
            // Custom properties are read from member.CustomProperties by Id. Here "nová" is found
            // inside "Jana Nováková" when case is ignored.
            Assert.True(matches(author, "nová", SearchOperatorEnum.Contains, false));
            Assert.True(matches(author, "Petr", SearchOperatorEnum.NotContains, false));
            Assert.True(matches(rating, 4.0, SearchOperatorEnum.GreaterThan, false));
            // The stored rating is 4.5, and 4.5 is not strictly less than 4.5, so LessThan is
            // false.
            Assert.False(matches(rating, 4.5, SearchOperatorEnum.LessThan, false));
            // Property 7 is compared with the member's FileSize of 2048, and the value is passed
            // as uint.
            Assert.True(matches(7, (uint)2048, SearchOperatorEnum.LessThanOrEqual, false));
            Assert.True(matches(5, (short)2, SearchOperatorEnum.GreaterThanOrEqual, false));
            // The member sets no category. The 7 it must match can only come from the album that
            // Details returns.
            Assert.True(matches(IntegratedPropertyEnum.Category, (uint)7, SearchOperatorEnum.Equal, false));
            Assert.True(matches(2, false, SearchOperatorEnum.Equal, false));
            // The member's time is 10:30:15, yet Equal is expected to hold against 10:30:00.
            Assert.True(matches(3, new DateTime(2020, 5, 1, 10, 30, 0), SearchOperatorEnum.Equal, false));
            // Custom property 9 is never set on the member, so NotEqual holds and Equal fails.
            Assert.True(matches(new CustomPropertyInfo { Id = 9 }, "x", SearchOperatorEnum.NotEqual, false));
            Assert.False(matches(new CustomPropertyInfo { Id = 9 }, "x", SearchOperatorEnum.Equal, false));
        }

        [Fact]
        public void SearcherJoinsCriteriaWithAndOrOr()
        {
            AlbumMember member = new AlbumMember { Name = "a.txt", FileSize = 10 };
            AlbumMemberSearcher searcher = new AlbumMemberSearcher();
            searcher.AddCriterium("Name", 1, "a.txt", SearchOperatorEnum.Equal);
            searcher.AddCriterium("Size", 7, (uint)99, SearchOperatorEnum.Equal);
            // With the default AND join, the name matches but the size (10 against 99) does not,
            // so the whole search fails.
            Assert.False(searcher.EvaulateSearch(member, new Details()));
            searcher.doOR = true;
            // With doOR set, the single name match is enough.
            Assert.True(searcher.EvaulateSearch(member, new Details()));
            // Removing the name criterion leaves only the failing size test, so even OR yields
            // false.
            searcher.searchCriteria.RemoveAt(0);
            Assert.False(searcher.EvaulateSearch(member, new Details()));
        }

        [Fact]
        public void LexiconGivesDistinctPlainLowerCaseWords()
        {
            // Diacritics are stripped, text is lowercased, punctuation and brackets are dropped,
            // and the repeated "kôň" is kept once, in order of first appearance.
            Assert.Equal(new[] { "kon", "ide", "cez", "most", "2024" },
                Lexicon.GetNormalizedKeysFromText(new StringBuilder("Kôň ide cez MOST, kôň... (2024)")).ToArray());
        }

        [Fact]
        public void MediaTellsTypesAndScalesPictures()
        {
            Assert.Equal(MediaType.Picture, Media.GetMediaType(@"c:\x\Photo.JPEG"));
            Assert.Equal(MediaType.Sound, Media.GetMediaType("a.mp3"));
            Assert.Equal(MediaType.Video, Media.GetMediaType("a.avi"));
            Assert.Equal(MediaType.Other, Media.GetMediaType("a.txt"));
            // A file that is not a picture gives a null thumbnail.
            Assert.Null(Media.GetThumbFromMediaFile("a.txt", false));

            // A GUID file name in the temp folder keeps parallel runs apart. The finally block
            // deletes the file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            new Bitmap(1000, 500).Save(file, ImageFormat.Png);
            try
            {
                using (Stream thumb = Media.GetThumbFromMediaFile(file, false))
                using (Image image = Image.FromStream(thumb))
                {
                    // A 1000×500 source keeps its 2:1 ratio at a width of 128, giving 128×64, and
                    // the thumbnail is encoded as JPEG.
                    Assert.Equal(new Size(128, 64), image.Size);
                    Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                }
                using (Stream midsize = Media.GetThumbFromMediaFile(file, true))
                using (Image image = Image.FromStream(midsize))
                {
                    // With the second argument true, the picture is scaled to a width of 800
                    // instead.
                    Assert.Equal(800, image.Width);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TreeSelectionMovesToTheCategoryOfADeletedAlbumOrToNoNode()
        {
            AdvancedTreeView tree = new AdvancedTreeView(new System.ComponentModel.Container());
            TreeNode category = tree.Nodes.Add("Photos");
            category.Tag = new CategoryItem { Id = 7 };
            category.Nodes.Add("Summer").Tag = new AlbumItem { Id = 3, CategoryId = 7 };
            tree.SelectedNode = category.Nodes[0];
            // SaveState records the selected album, so that LoadState can reselect it after the
            // nodes are rebuilt.
            tree.SaveState(null, 0);
            category.Nodes.Clear();
            tree.LoadState(tree.Nodes);
            // The album node is gone, so selection falls back to the node whose CategoryItem Id
            // matches the album's CategoryId, here 7.
            Assert.Same(category, tree.SelectedNode);
            tree.SaveState(null, 0);
            tree.Nodes.Clear();
            tree.LoadState(tree.Nodes);
            // With no matching node left at all, nothing is selected.
            Assert.Null(tree.SelectedNode);
        }

        [Fact]
        public void TicketWithABrokenSignatureIsRefused()
        {
            string publicKey;
            // A fresh key pair is created and only its public half is exported, so the fixed
            // signature below cannot verify against it.
            using (var rsa = new System.Security.Cryptography.RSACryptoServiceProvider(1024))
            {
                publicKey = rsa.ToXmlString(false);
            }
            XDocument ticket = XDocument.Parse(
                "<Ticket><Product>MyRepository</Product><FirstName>Jan</FirstName>" +
                "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo>" +
                "<CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" />" +
                "<SignatureMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#rsa-sha1\" />" +
                "<Reference URI=\"\"><Transforms><Transform Algorithm=\"http://www.w3.org/2000/09/xmldsig#enveloped-signature\" /></Transforms>" +
                "<DigestMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\" /><DigestValue>AAAAAAAAAAAAAAAAAAAAAAAAAAA=</DigestValue></Reference>" +
                "</SignedInfo><SignatureValue>AAAA</SignatureValue></Signature></Ticket>");
            // VerifyTicket returns null, not a ticket, when the signature does not check out.
            Assert.Null(new ReliableTicket().VerifyTicket(ticket, publicKey));
            Assert.Null(new ReliableTicket().VerifyTicket(ticket, ""));
        }
    }
}
