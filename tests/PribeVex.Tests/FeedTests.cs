/*
 * Tests the RSS, Atom and OPML readers and writers against sample files in the data folder beside
 * the test assembly. Two generic helpers carry most of the tests. LoadThreeWays sends one sample
 * through Load from a LocalServer URL, through LoadFile and through LoadXMLString. SaveAndPublish
 * round-trips a loaded feed through a temporary file and through an HttpResponse backed by a
 * StringWriter. Each format has one Check method that every path must pass, so a field dropped by
 * any load, save or publish path fails the same assertions.
 */
using System;
using System.IO;
using System.Web;
using PribeVex.Net.Atom;
using PribeVex.Net.RSS;
using Xunit;

namespace PribeVex.Tests
{
	public class FeedTests
	{
		/// <summary>
		/// Resolves against the test output folder rather than the working directory, so the sample
		/// files must be copied there at build time.
		/// </summary>
		private static string Data(string sName)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", sName);
		}

		private static string TempFile()
		{
			// A fresh GUID name on each call keeps parallel tests and reruns from colliding. Only
			// the path is made here; no file is created.
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
		}

		/// <summary>Runs load on a URL served here (with a UTF-8 byte order mark), on the file and on its text, and checks each result.</summary>
		private static void LoadThreeWays<T>(string sFile, Func<T> create, Action<T, string> load, Action<T, string> loadFile,
			Action<T, string> loadString, Action<T> check)
		{
			string sText = File.ReadAllText(Data(sFile));
			// The served text starts with U+FEFF, so the URL path must cope with a byte order mark
			// before the XML declaration, while the file and string paths get the text without it.
			using (LocalServer server = new LocalServer("\uFEFF" + sText))
			{
				T fromUrl = create();
				load(fromUrl, server.Url);
				check(fromUrl);
			}
			// The server is already disposed at this point, so only the first load reaches it.
			T fromFile = create();
			loadFile(fromFile, Data(sFile));
			check(fromFile);
			T fromString = create();
			loadString(fromString, sText);
			check(fromString);
		}

		/// <summary>Saves a loaded feed and reads it back, then publishes it to an HttpResponse, reads that back and returns it.</summary>
		private static string SaveAndPublish<T>(string sFile, Func<T> create, Action<T, string> loadFile, Action<T, string> save,
			Action<T, HttpResponse> publish, Action<T, string> loadString, string sContentType, string sStart, Action<T> check)
		{
			T feed = create();
			loadFile(feed, Data(sFile));
			string sSaved = TempFile();
			save(feed, sSaved);
			T saved = create();
			// Reading the saved copy back with loadFile makes check fail for any field that Save
			// writes in a form LoadFile cannot read.
			loadFile(saved, sSaved);
			// The file is deleted before check runs, so a failing assertion does not leave it
			// behind.
			File.Delete(sSaved);
			check(saved);

			StringWriter writer = new StringWriter();
			HttpResponse response = new HttpResponse(writer);
			// Publishes the originally loaded feed, not the reloaded copy, so save and publish are
			// checked independently of each other.
			publish(feed, response);
			Assert.Equal(sContentType, response.ContentType);
			// The expected start fixes the declaration to encoding utf-8 followed by a single \n,
			// and requires the root and first child with no indentation between them.
			Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + sStart, writer.ToString());
			T published = create();
			loadString(published, writer.ToString());
			check(published);
			// The raw text is returned so callers can check how fields such as dates are written,
			// which check only sees after parsing.
			return writer.ToString();
		}

		private static void CheckRss20(RSSDocument rss)
		{
			RSSChannel c = rss.Channel;
			Assert.Equal("2.0", rss.Version);
			Assert.Equal(new[] { "Pribe News", "http://news.example/", "Components news", "en-us", "Copyright 2002", "editor@news.example",
				"web@news.example", "Notepad", "http://blogs.law.harvard.edu/tech/rss", "(PICS-1.1)" },
				new[] { c.Title, c.Link, c.Description, c.Language, c.Copyright, c.ManagingEditor, c.WebMaster, c.Generator, c.Docs, c.Rating });
			Assert.Equal(60, c.TTL);
			Assert.Equal(DateTime.Parse("Sat, 07 Sep 2002 05:00:01 GMT"), c.PubDate);
			Assert.Equal(DateTime.Parse("Sat, 07 Sep 2002 09:42:31 GMT"), c.LastBuildDate);
			Assert.Equal("http://news.example/cats Software", c.Category[0].Domain + " " + c.Category[0].Value);
			Assert.Equal("rpc.news.example 80 /RPC2 pingMe soap", string.Join(" ", c.Cloud.Domain, c.Cloud.Port, c.Cloud.Path, c.Cloud.RegisterProcedure, c.Cloud.Protocol));
			Assert.Equal("http://news.example/logo.gif|Pribe logo|http://news.example/|100|40|The logo",
				string.Join("|", c.Image.URL, c.Image.Title, c.Image.Link, c.Image.Width, c.Image.Height, c.Image.Description));
			Assert.Equal("Search|Search the news|q|http://news.example/search",
				string.Join("|", c.TextInput.Title, c.TextInput.Description, c.TextInput.Name, c.TextInput.Link));
			// SkipDays is indexed by day name and yields object, hence the casts; SkipHours is
			// indexed by hour, 0 to 23.
			Assert.True((bool)c.SkipDays["Saturday"] && (bool)c.SkipDays["Sunday"] && !(bool)c.SkipDays["Monday"]);
			Assert.True(c.SkipHours[0] && c.SkipHours[23] && !c.SkipHours[5]);
			Assert.Equal(2, c.Items.Count);
			RSSItem item = c.Items[0];
			Assert.Equal("First release|http://news.example/1|The first release is out.|author@news.example|http://news.example/1#comments|http://news.example/1",
				string.Join("|", item.Title, item.Link, item.Description, item.Author, item.Comments, item.GUID));
			Assert.Equal("http://news.example/tags release", item.Category[0].Domain + " " + item.Category[0].Value);
			Assert.Equal("http://news.example/1.mp3 12216320 audio/mpeg", item.Enclosure[0].URL + " " + item.Enclosure[0].Length + " " + item.Enclosure[0].Type);
			Assert.Equal(DateTime.Parse("Sun, 08 Sep 2002 08:20:30 GMT"), item.PubDate);
			Assert.Equal("http://other.example/rss Other news", item.Source.URL + " " + item.Source.Value);
			Assert.Equal(DateTime.Parse("Mon, 09 Sep 2002 14:00:00 GMT"), c.Items[1].PubDate);
		}

		private static void CheckAtom(Feed f)
		{
			Assert.Equal(new[] { "urn:uuid:60a76c80-d399-11d9-b93C-0003939e0af6", "Atom News", "News in Atom", "Copyright Atom",
				"http://atom.example/icon.ico", "http://atom.example/logo.png" }, new[] { f.ID, f.Title, f.SubTitle, f.Rights, f.Icon, f.Logo });
			Assert.Equal(new DateTime(2005, 7, 31, 12, 29, 29), f.Updated);
			Assert.Equal("Mark Author mark@atom.example http://atom.example/mark", f.Author[0].Name + " " + f.Author[0].Email + " " + f.Author[0].URI);
			Assert.Equal("Sam Helper", f.Contributor[0].Name);
			Assert.Equal("software http://atom.example/cats Software", f.Category[0].Term + " " + f.Category[0].Sheme + " " + f.Category[0].Label);
			Assert.Equal(2, f.Link.Count);
			Assert.Equal("alternate text/html en http://atom.example/", string.Join(" ", f.Link[0].Rel, f.Link[0].Type, f.Link[0].HrefLang, f.Link[0].Href));
			Assert.Equal("self This feed 1234", string.Join(" ", f.Link[1].Rel, f.Link[1].Title, f.Link[1].Length));
			Assert.Equal("Atom Gen http://atom.example/gen 1.0", f.Generator.Text + " " + f.Generator.URI + " " + f.Generator.Version);
			Entry e = f.Entries[0];
			Assert.Equal(new[] { "tag:atom.example,2005:1", "Atom entry", "The summary", "The content", "Entry rights" },
				new[] { e.ID, e.Title, e.Summary, e.Content, e.Rights });
			Assert.Equal(new DateTime(2003, 12, 13, 8, 29, 29), e.Published);
			Assert.Equal(new DateTime(2005, 7, 31, 12, 29, 29), e.Updated);
			Assert.Equal("Entry Author Entry Helper", e.Author[0].Name + " " + e.Contributor[0].Name);
			Assert.Equal("news http://atom.example/tags http://atom.example/1", e.Category[0].Term + " " + e.Category[0].Sheme + " " + e.Link[0].Href);
		}

		private static void CheckOpml(OPMLDocument opml)
		{
			OPMLHead h = opml.Head;
			Assert.Equal("1.1", opml.Version);
			Assert.Equal("Reading list|Ann Reader|ann@opml.example|1,3", string.Join("|", h.Title, h.OwnerName, h.OwnerEmail, h.ExpansionState));
			Assert.Equal(new[] { 1, 61, 304, 562, 842 }, new[] { h.VertScrollState, h.WindowTop, h.WindowLeft, h.WindowBottom, h.WindowRight });
			Assert.Equal(DateTime.Parse("Tue, 01 Nov 2005 00:23:00 GMT"), h.DateCreated);
			Assert.Equal(DateTime.Parse("Wed, 02 Nov 2005 07:00:00 GMT"), h.DateModified);
			Assert.Equal(2, opml.Body.Count);
			OPMLOutline news = opml.Body[0];
			Assert.Equal("News News True False", string.Join(" ", news.Text, news.Title, news.IsBreakpoint, news.IsComment));
			Assert.Equal(2, news.NestedOutlines.Count);
			OPMLOutline o = news.NestedOutlines[0];
			Assert.Equal("Pribe News|rss|http://news.example/rss|http://news.example/|Components news|en-us",
				string.Join("|", o.Text, o.Type, o.XmlUrl, o.HtmlUrl, o.Description, o.Language));
			Assert.Equal("atom", news.NestedOutlines[1].Type);
			Assert.Equal("A note rss True", opml.Body[1].Text + " " + opml.Body[1].Type + " " + opml.Body[1].IsComment);
		}

		[Fact]
		public void RssDocumentLoadsAnRss20Feed()
		{
			LoadThreeWays("rss20.xml", () => new RSSDocument(), (d, s) => d.Load(s), (d, s) => d.LoadFile(s), (d, s) => d.LoadXMLString(s), CheckRss20);
			RSSDocument gmt = new RSSDocument();
			gmt.LoadXMLString("<rss version=\"2.0\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\"><channel><pubDate>Tue, 10 Jun 2003 04:00:00 +0530</pubDate>"
				+ "<item><pubDate>Tue, 10 Jun 2003 04:00:00 GMT</pubDate></item><item><dc:date>2003-06-10T04:00:00+02:00</dc:date></item></channel></rss>");
			// The +0530 offset is applied: 04:00 minus 5 h 30 min gives 22:30 GMT on the previous
			// day.
			Assert.Equal(DateTime.Parse("Mon, 09 Jun 2003 22:30:00 GMT"), gmt.Channel.PubDate);
			Assert.Equal(DateTime.Parse("Tue, 10 Jun 2003 04:00:00 GMT"), gmt.Channel.Items[0].PubDate);
			// dc:date stands in for a missing pubDate; 04:00+02:00 is 02:00 UTC, compared after
			// ToUniversalTime.
			Assert.Equal(new DateTime(2003, 6, 10, 2, 0, 0), gmt.Channel.Items[1].PubDate.ToUniversalTime());
		}

		[Fact]
		public void RssDocumentLoadsAnRss10Feed()
		{
			LoadThreeWays("rss10.rdf", () => new RSSDocument(), (d, s) => d.Load(s), (d, s) => d.LoadFile(s), (d, s) => d.LoadXMLString(s), rss =>
			{
				Assert.Equal("1.0", rss.Version);
				Assert.Equal("RDF News|News in RSS 1.0|Copyright RDF|http://rdf.example/logo.png",
					string.Join("|", rss.Channel.Title, rss.Channel.Description, rss.Channel.Copyright, rss.Channel.Image.URL));
				Assert.Single(rss.Channel.Items);
				Assert.Equal("RDF item Ann Writer", rss.Channel.Items[0].Title + " " + rss.Channel.Items[0].Author);
				Assert.Equal(new DateTime(2002, 9, 7, 10, 11, 12), rss.Channel.Items[0].PubDate.ToUniversalTime());
			});
		}

		[Fact]
		public void RssDocumentSavesAndPublishes()
		{
			string sPublished = SaveAndPublish("rss20.xml", () => new RSSDocument(), (d, s) => d.LoadFile(s), (d, s) => d.SaveRSS(s), (d, r) => d.PublishRSS(r),
				(d, s) => d.LoadXMLString(s), "text/xml", "<rss version=\"2.0\"><channel><title>Pribe News</title>", CheckRss20);
			// The date must be written back in the RFC 822 form with GMT, exactly as it was read.
			Assert.Contains("<pubDate>Sat, 07 Sep 2002 05:00:01 GMT</pubDate>", sPublished);
		}

		[Fact]
		public void AtomFeedLoads()
		{
			LoadThreeWays("atom.xml", () => new Feed(), (d, s) => d.Load(s), (d, s) => d.LoadFile(s), (d, s) => d.LoadXMLString(s), CheckAtom);
		}

		[Fact]
		public void AtomFeedSavesAndPublishes()
		{
			SaveAndPublish("atom.xml", () => new Feed(), (d, s) => d.LoadFile(s), (d, s) => d.SaveAtom(s), (d, r) => d.PublishAtom(r),
				(d, s) => d.LoadXMLString(s), "application/atom+xml", "<feed xmlns=\"http://www.w3.org/2005/Atom\"><id>", CheckAtom);
		}

		[Fact]
		public void AtomDatesConvertBothWays()
		{
			// The DateTime is written as it stands with a Z suffix and no fraction; it is not
			// converted from local time, as the expected 09:07:02Z shows.
			Assert.Equal("2014-03-05T09:07:02Z", Feed.GetAtomDateStringFromDate(new DateTime(2014, 3, 5, 9, 7, 2)));
			Assert.Equal("2014-12-25T23:59:00Z", Feed.GetAtomDateStringFromDate(new DateTime(2014, 12, 25, 23, 59, 0)));
			// A fraction and an offset are dropped, not applied: 09:07:02.5+01:00 reads as
			// 09:07:02, the same as the Z form below.
			Assert.Equal(new DateTime(2014, 3, 5, 9, 7, 2), Feed.GetDateFromAtomDateString("2014-03-05T09:07:02.5+01:00"));
			Assert.Equal(new DateTime(2014, 3, 5, 9, 7, 2), Feed.GetDateFromAtomDateString("2014-03-05T09:07:02Z"));
			// A value without seconds, or one that is not a date at all, gives DateTime.MinValue
			// instead of throwing.
			Assert.Equal(DateTime.MinValue, Feed.GetDateFromAtomDateString("2014-03-05T09:07"));
			Assert.Equal(DateTime.MinValue, Feed.GetDateFromAtomDateString("yesterday"));
		}

		[Fact]
		public void OpmlDocumentLoads()
		{
			LoadThreeWays("opml.xml", () => new OPMLDocument(), (d, s) => d.Load(s), (d, s) => d.LoadFile(s), (d, s) => d.LoadXMLString(s), CheckOpml);
			OPMLDocument gmt = new OPMLDocument();
			gmt.LoadXMLString("<opml version=\"1.1\"><head><dateCreated>Thu, 12 Jun 2003 09:30:00 +0000</dateCreated>"
				+ "<dateModified>Thu, 12 Jun 2003 09:30:00 GMT</dateModified></head></opml>");
			// A +0000 offset and GMT must give the same instant.
			Assert.Equal(DateTime.Parse("Thu, 12 Jun 2003 09:30:00 GMT"), gmt.Head.DateCreated);
			Assert.Equal(DateTime.Parse("Thu, 12 Jun 2003 09:30:00 GMT"), gmt.Head.DateModified);
			OPMLDocument iso = new OPMLDocument();
			iso.LoadXMLString("<opml version=\"1.1\"><head><dateCreated>2003-06-12T09:30:00+01:00</dateCreated></head></opml>");
			// ISO 8601 is accepted in dateCreated too; 09:30+01:00 is 08:30 UTC.
			Assert.Equal(new DateTime(2003, 6, 12, 8, 30, 0), iso.Head.DateCreated.ToUniversalTime());
		}

		[Fact]
		public void OpmlDocumentSavesAndPublishes()
		{
			string sPublished = SaveAndPublish("opml.xml", () => new OPMLDocument(), (d, s) => d.LoadFile(s), (d, s) => d.SaveOPML(s), (d, r) => d.PublishOPML(r),
				(d, s) => d.LoadXMLString(s), "text/xml", "<opml version=\"1.1\"><head>", CheckOpml);
			Assert.Contains("<dateCreated>Tue, 01 Nov 2005 00:23:00 GMT</dateCreated>", sPublished);
		}

		[Fact]
		public void LoadErrorsAreReported()
		{
			RSSDocument rss = new RSSDocument();
			Feed atom = new Feed();
			OPMLDocument opml = new OPMLDocument();
			string sMissing = TempFile();
			// Built from LocalServer.FreePort, so nothing is expected to listen on this URL and
			// Load should fail to connect.
			string sDeadUrl = "http://127.0.0.1:" + LocalServer.FreePort() + "/feed.xml";

			Assert.Equal("RSS file not found", Assert.Throws<Exception>(() => rss.LoadFile(sMissing)).Message);
			Assert.Equal("Atom file not found", Assert.Throws<Exception>(() => atom.LoadFile(sMissing)).Message);
			Assert.Equal("OPML file not found", Assert.Throws<Exception>(() => opml.LoadFile(sMissing)).Message);

			// From a string, the parser's own error text follows the fixed prefix, so only the
			// start of the message is checked.
			Assert.StartsWith("Can't format XML from resource data. XML Error: ", Assert.Throws<Exception>(() => rss.LoadXMLString("<rss")).Message);
			Assert.StartsWith("Can't format XML from resource data. XML Error: ", Assert.Throws<Exception>(() => atom.LoadXMLString("<feed")).Message);
			Assert.StartsWith("Can't format XML from resource data. XML Error: ", Assert.Throws<Exception>(() => opml.LoadXMLString("<opml")).Message);
			using (LocalServer server = new LocalServer("not a feed"))
			{
				// From a URL, the same kind of failure gives the bare message with no parser
				// detail.
				Assert.Equal("Can't format XML from resource data", Assert.Throws<Exception>(() => rss.Load(server.Url)).Message);
				Assert.Equal("Can't format XML from resource data", Assert.Throws<Exception>(() => atom.Load(server.Url)).Message);
				Assert.Equal("Can't format XML from resource data", Assert.Throws<Exception>(() => opml.Load(server.Url)).Message);
			}

			// A wrong root element and an rss root without a version attribute both count as not
			// RSS.
			Assert.Equal("Resource return response not in RSS format", Assert.Throws<Exception>(() => rss.LoadXMLString("<opml version=\"1.1\"/>")).Message);
			Assert.Equal("Resource return response not in RSS format", Assert.Throws<Exception>(() => rss.LoadXMLString("<rss/>")).Message);
			Assert.Equal("Resource return response not in OPML format", Assert.Throws<Exception>(() => opml.LoadXMLString("<rss version=\"2.0\"/>")).Message);
			Assert.Equal("Resource return response not in Atom format", Assert.Throws<Exception>(() => atom.LoadXMLString("<rss version=\"2.0\"/>")).Message);

			// A connection failure is reported as a receive error, separately from a response that
			// is not XML.
			Assert.Equal("Can't receive resource data from URL", Assert.Throws<Exception>(() => rss.Load(sDeadUrl)).Message);
			Assert.Equal("Can't receive resource data from URL", Assert.Throws<Exception>(() => atom.Load(sDeadUrl)).Message);
			Assert.Equal("Can't receive resource data from URL", Assert.Throws<Exception>(() => opml.Load(sDeadUrl)).Message);
		}
	}
}
