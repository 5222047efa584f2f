<%@ Page Language="C#" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		if (Request.QueryString["format"] == "atom")
		{
			PribeVex.Net.Atom.Feed feed = new PribeVex.Net.Atom.Feed();
			feed.Title = "Published";
			feed.PublishAtom(Response);
		}
		else if (Request.QueryString["format"] == "opml")
		{
			PribeVex.Net.RSS.OPMLDocument opml = new PribeVex.Net.RSS.OPMLDocument();
			opml.Head.Title = "Published";
			opml.PublishOPML(Response);
		}
		else
		{
			PribeVex.Net.RSS.RSSDocument rss = new PribeVex.Net.RSS.RSSDocument();
			rss.Channel.Title = "Published";
			rss.PublishRSS(Response);
		}
		Response.Write("not reached");
	}
</script>
