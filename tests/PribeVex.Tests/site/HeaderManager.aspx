<%@ Page Language="C#" %>
<%@ Import Namespace="PribeVex.Web" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		HeaderManager header = new HeaderManager();
		header.RenderBefore = Request.QueryString["before"] != "0";
		header.Title = " Home <1> ";
		header.Base = "http://site.example/";
		header.Comments.Add("made by <us>");
		header.MetaTags.Add(new MetaTag("PribeVex, <tags>, \"quoted\"", "keywords", "en"));
		header.StyleTags.Add(new PribeVex.Web.Style("body { color: red; }", "screen"));
		header.LinkTags.Add(new PribeVex.Web.Link("style.css", "text/css", "stylesheet"));
		header.ScriptTags.Add(new Script("site.js", "text/javascript"));
		header.InsertHeadTags(this);
	}
</script>
<html><head><meta charset="utf-8"></head><body>page</body></html>
