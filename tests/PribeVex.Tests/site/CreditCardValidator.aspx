<%@ Page Language="C#" %>
<%@ Register TagPrefix="pv" Namespace="PribeVex.Web.UI.WebControls" Assembly="PribeVex" %>
<script runat="server">
	void Page_Load(object sender, EventArgs e)
	{
		if (IsPostBack)
		{
			Validate();
			Result.Text = IsValid ? "VALID" : "INVALID";
		}
	}
</script>
<html><body><form id="Main" runat="server">
<asp:TextBox id="Card" runat="server" />
<pv:CreditCardValidator id="Check" runat="server" ControlToValidate="Card" AllowMasterCard="false" ErrorMessage="Invalid card" />
<asp:Button id="Send" runat="server" Text="Send" />
<asp:Label id="Result" runat="server" />
</form></body></html>
