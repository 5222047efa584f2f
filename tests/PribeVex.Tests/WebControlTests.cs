/*
 * Renders the test site's pages through WebHost.Site and asserts on the raw HTML. The
 * HeaderManager test compares the exact head markup. The CreditCardValidator test checks the
 * client script, then posts numbers through WebHost.PostBack and reads the Result span. The
 * RSSContainer test serves a stored feed from a LocalServer and uses its request count to show
 * that postbacks render from view state without fetching again. The Publish test matches whole
 * feed documents from start to end.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace PribeVex.Tests
{
	/// <summary>HeaderManager, CreditCardValidator and RSSContainer on pages of tests/PribeVex.Tests/site.</summary>
	public class WebControlTests
	{
		/// <summary>
		/// The exact markup expected for the inserted tags: upper-case names, entities left
		/// escaped, and each tag wrapped in newlines.
		/// </summary>
		private const string HeadTags = "\n<TITLE>Home &lt;1&gt;</TITLE>\n"
			+ "\n<BASE href=\"http://site.example/\"/>\n"
			+ "\n<!--made by &lt;us&gt;-->\n"
			+ "\n<META NAME=\"keywords\" CONTENT=\"PribeVex, &lt;tags&gt;, &quot;quoted&quot;\" LANG=\"en\"/>\n"
			+ "\n<STYLE MEDIA=\"screen\">\nbody { color: red; }\n</STYLE>\n"
			+ "\n<LINK HREF=\"style.css\" TYPE=\"text/css\" REL=\"stylesheet\"/>\n"
			+ "\n<SCRIPT SRC=\"site.js\" TYPE=\"text/javascript\"></SCRIPT>\n";

		[Fact]
		public void HeaderManagerInsertsTagsAfterOrBeforeTheHead()
		{
			// With no query the tags come right after <head>, ahead of the page's own meta tag;
			// with before=0 they come after it, just before </head>.
			Assert.Contains("<html><head>" + HeadTags + "<meta charset=\"utf-8\"></head>", WebHost.Site.Request("HeaderManager.aspx", "", null));
			Assert.Contains("<html><head><meta charset=\"utf-8\">" + HeadTags + "</head>", WebHost.Site.Request("HeaderManager.aspx", "before=0", null));
		}

		private static string Result(string sHtml)
		{
			// Yields an empty string when the span is missing or holds anything but capital
			// letters.
			return Regex.Match(sHtml, "<span id=\"Result\">([A-Z]*)</span>").Groups[1].Value;
		}

		[Fact]
		public void CreditCardValidatorChecksTheNumberOnPostback()
		{
			string sPage = WebHost.Site.Request("CreditCardValidator.aspx", "", null);
			Assert.Contains("var RC_allowAmericanExpress = true;\nvar RC_allowBankcard = true;", sPage);
			Assert.Contains("var RC_allowMasterCard = false;\nvar RC_allowSwitch = true;\n</script>", sPage);
			Assert.Contains("function RCValidateCreditCardNumber(val)", sPage);
			Assert.Matches("<span id=\"Check\" [^>]*evaluationfunction=\"RCValidateCreditCardNumber\"", sPage);

			// Dashes between the digit groups are accepted.
			Assert.Equal("VALID", Result(WebHost.PostBack("CreditCardValidator.aspx", "", sPage, "Card=4111-1111-1111-1111&Send=Send")));
			// The '+' signs decode to spaces; this 55-prefixed MasterCard number must fail because
			// the page disallows MasterCard.
			Assert.Equal("INVALID", Result(WebHost.PostBack("CreditCardValidator.aspx", "", sPage, "Card=5500+0000+0000+0004&Send=Send")));
			// Differs from the valid Visa number only in its last digit, so the checksum fails.
			Assert.Equal("INVALID", Result(WebHost.PostBack("CreditCardValidator.aspx", "", sPage, "Card=4111111111111112&Send=Send")));
			Assert.Equal("INVALID", Result(WebHost.PostBack("CreditCardValidator.aspx", "", sPage, "Card=&Send=Send")));
		}

		[Fact]
		public void RSSContainerRendersTheFeedAndKeepsItInViewState()
		{
			const string sItems = "<h1>Pribe News</h1><p>First release</p><p>Second release</p><em>2 items</em>";
			using (LocalServer server = new LocalServer(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "rss20.xml"))))
			{
				string sQuery = "url=" + Uri.EscapeDataString(server.Url);
				string sPage = WebHost.Site.Request("RSSContainer.aspx", sQuery, null);
				Assert.Contains(sItems, sPage);
				// The initial GET fetches the feed exactly once.
				Assert.Equal(1, server.Requests);
				Assert.Contains(sItems, WebHost.PostBack("RSSContainer.aspx", sQuery, sPage, "Again=Again"));
				// A field of a template control makes the children be rebuilt before OnLoad.
				string sNote = Regex.Match(sPage, "name=\"([^\"]*Note)\"").Groups[1].Value + "=typed";
				// The posted Note field is named after the id found in the rendered page, so the
				// name stays correct wherever the control sits in the tree.
				string sNoted = WebHost.PostBack("RSSContainer.aspx", sQuery, sPage, sNote + "&Again=Again");
				Assert.Contains(sItems, sNoted);
				// Still one request: neither postback went back to the server for the feed.
				Assert.Equal(1, server.Requests);
			}
			// FreePort returns a port nothing listens on, so the fetch fails and the page renders
			// its error text.
			string sDeadUrl = "url=" + Uri.EscapeDataString("http://127.0.0.1:" + LocalServer.FreePort() + "/");
			Assert.Contains("<font color='red'>RSS Container: Can't receive resource data from URL</font>", WebHost.Site.Request("RSSContainer.aspx", sDeadUrl, null));
		}

		[Fact]
		public void FeedsArePublishedAloneFromAPage()
		{
			// The ^ and $ anchors prove that the feed is the whole response, with no page markup
			// around it.
			Assert.Matches("^<\\?xml version=\"1.0\" encoding=\"utf-8\"\\?>\n<rss version=\"\"><channel><title>Published</title>.*</rss>$",
				WebHost.Site.Request("Publish.aspx", "format=rss", null));
			Assert.Matches("^<\\?xml[^>]*>\n<feed xmlns=\"http://www.w3.org/2005/Atom\"><id></id><title>Published</title>.*</feed>$", WebHost.Site.Request("Publish.aspx", "format=atom", null));
			Assert.Matches("^<\\?xml[^>]*>\n<opml version=\"\"><head><title>Published</title></head><body /></opml>$",
				WebHost.Site.Request("Publish.aspx", "format=opml", null));
		}
	}
}
