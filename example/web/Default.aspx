<%@ Page Language="C#" %>
<%@ Import Namespace="PribeVex.Web" %>
<%@ Register TagPrefix="pv" Namespace="PribeVex.Web.UI.WebControls" Assembly="PribeVex" %>
<%@ Register TagPrefix="rss" Namespace="PribeVex.Web.UI.WebControls" Assembly="PribeVex.Web.UI.WebControls" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		HeaderManager header = new HeaderManager();
		header.Title = "PribeVex components";
		header.MetaTags.Add(new MetaTag("PribeVex example site", "description", "en"));
		header.StyleTags.Add(new PribeVex.Web.Style("body { font-family: sans-serif; } .error { color: red; }"));
		header.LinkTags.Add(new PribeVex.Web.Link("Publish.aspx?format=rss", "application/rss+xml", "alternate"));
		header.InsertHeadTags(this);

		// RSSContainer downloads the feed, so its URL is made from this request.
		News.URL = Request.Url.GetLeftPart(UriPartial.Authority) + Request.ApplicationPath.TrimEnd('/') + "/feeds/news.rss";
	}

	void Pay_Click(object sender, EventArgs e)
	{
		Result.Text = Page.IsValid ? "The card number is accepted." : "";
	}
</script>
<html>
<head>
</head>
<body>
<form id="Main" runat="server">
	<h2>CreditCardValidator</h2>
	<p>Card number (American Express is not accepted):
	<asp:TextBox id="Card" runat="server" />
	<pv:CreditCardValidator id="CardCheck" runat="server" ControlToValidate="Card" AllowAmericanExpress="false"
		CssClass="error" ErrorMessage="* Invalid or not accepted card number" />
	<asp:Button id="Pay" runat="server" Text="Check" OnClick="Pay_Click" />
	<asp:Label id="Result" runat="server" /></p>

	<h2>RSSContainer</h2>
	<rss:RSSContainer id="News" runat="server">
		<HeaderTemplate><h3><%# Container.RSS.Channel.Title %></h3><ul></HeaderTemplate>
		<ItemTemplate><li><a href="<%# Container.DocumentItem.Link %>"><%# Container.DocumentItem.Title %></a>: <%# Container.DocumentItem.Description %></li></ItemTemplate>
		<FooterTemplate></ul><p><%# Container.RSS.Channel.Copyright %></p></FooterTemplate>
	</rss:RSSContainer>

	<h2>Feeds</h2>
	<p><a href="Publish.aspx?format=rss">RSS</a> | <a href="Publish.aspx?format=atom">Atom</a> | <a href="Publish.aspx?format=opml">OPML</a></p>
</form>
</body>
</html>
