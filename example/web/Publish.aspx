<%@ Page Language="C#" %>
<%@ Import Namespace="PribeVex.Net.Atom" %>
<%@ Import Namespace="PribeVex.Net.RSS" %>
<script runat="server">
	// Publishes one of the feed files beside this page: ?format=rss (the default), atom or opml.
	void Page_Load(object sender, EventArgs e)
	{
		string sFormat = Request.QueryString["format"];
		if (sFormat == "atom")
		{
			Feed feed = new Feed();
			feed.LoadFile(Server.MapPath("feeds/news.atom"));
			feed.PublishAtom(Response);
		}
		else if (sFormat == "opml")
		{
			OPMLDocument opml = new OPMLDocument();
			opml.LoadFile(Server.MapPath("feeds/news.opml"));
			opml.PublishOPML(Response);
		}
		else
		{
			RSSDocument rss = new RSSDocument();
			rss.LoadFile(Server.MapPath("feeds/news.rss"));
			rss.PublishRSS(Response);
		}
	}
</script>
