<%@ Page Language="C#" %>
<%@ Register TagPrefix="pv" Namespace="PribeVex.Web.UI.WebControls" Assembly="PribeVex.Web.UI.WebControls" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		News.URL = Request.QueryString["url"];
	}
</script>
<html><body><form id="Main" runat="server">
<pv:RSSContainer id="News" runat="server">
	<HeaderTemplate><h1><%# Container.RSS.Channel.Title %></h1></HeaderTemplate>
	<ItemTemplate><p><%# Container.DocumentItem.Title %></p></ItemTemplate>
	<FooterTemplate><em><%# Container.RSS.Channel.Items.Count %> items</em><asp:TextBox id="Note" runat="server" /></FooterTemplate>
</pv:RSSContainer>
<asp:Button id="Again" runat="server" Text="Again" />
</form></body></html>
