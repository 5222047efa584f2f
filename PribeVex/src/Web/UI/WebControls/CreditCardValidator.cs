/*
 * Checks a credit card number typed into a TextBox, on the server and, when client script is
 * enabled, again in the browser. On the server, ControlPropertiesValid finds and keeps the TextBox
 * named by ControlToValidate. EvaluateIsValid then gives its text to a CCValidator, and
 * ValidateCCNumber maps the first card type it reports to the matching Allow property. During
 * PreRender the control names a JavaScript evaluation function and registers one script block per
 * instance: the nine Allow flags written as global variables, followed by a script that repeats
 * the type tests and checksum in the browser. All nine flags start true in the constructor.
 */
namespace PribeVex.Web.UI.WebControls
{
	using System;
	using System.ComponentModel;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using PribeVex.ECommerce;
	/// <summary>
	/// Markup placed on a page when the control is dropped from the toolbox, with a default error
	/// message already filled in.
	/// </summary>
	[ToolboxData("<{0}:CreditCardValidator runat=\"server\" ErrorMessage=\"* Invalid Credit Card number\" ></{0}:CreditCardValidator>")]
	[Serializable]
	public class CreditCardValidator : BaseValidator
	{
		/// <summary>
		/// One accept flag per card family; the Allow properties read and write these,
		/// ValidateCCNumber reads them on the server, and RegisterValidatorCommonScript copies them
		/// into the page script.
		/// </summary>
		bool _isAmericanExpress, _isBankcard, _isCarteBlancheDinersClub, _isDeltaVisa, _isDiscover, _isEnRoute, _isJCB, _isMasterCard, _isSwitch;
		/// <summary>
		/// Set only by ControlPropertiesValid; EvaluateIsValid reads its Text and needs it to be
		/// non-null by then.
		/// </summary>
		TextBox _validateControl;
		/// <summary>
		/// Created once per control and reused; EvaluateIsValid overwrites CCNumber before every
		/// check, so no number carries over between validations.
		/// </summary>
		CCValidator _ccValidator;
		/// <summary>
		/// _acceptedCardsArray holds the generated flag script; _clientValidationScriptReal is the
		/// browser-side check, which trims the field, strips every non-digit, requires
		/// RC_IsCCValid, and then returns the allow flag of the first type RC_ValidateCCNumber
		/// matches by length and prefix. Its checksum walks digit pairs from the right, adding the
		/// last digit plus the digit sum of the doubled one before it; for 4111111111111111 seven
		/// pairs add 3 each (21), the leading pair adds 1+8, total 30, and 30%10 is 0, so it
		/// passes. In RC_IsCCValid, a 15-digit number starting 2014 or 2149 passes without the
		/// checksum.
		/// </summary>
		string _acceptedCardsArray, _clientValidationScript, _clientValidationScriptReal = @"
<script>
	var RC_CCNumber;

	function RCValidateCreditCardNumber(val)
	{
		RC_CCNumber = ValidatorTrim(ValidatorGetValue(val.controltovalidate)).replace(/\D/g,"""");
		if (RC_IsCCValid())
			return RC_ValidateCCNumber();
		else 
			return false;
	}

	function RC_ValidateCCNumber()
	{
		if(RC_IsAmericanExpress())
			return RC_allowAmericanExpress;
		if(RC_IsBankcard())
			return RC_allowBankcard;
		if(RC_IsCarteBlanche())
			return RC_allowCarteBlanche;
		if(RC_IsDelta())
			return RC_allowDelta;
		if(RC_IsDiscover())
			return RC_allowDiscover;
		if(RC_IsEnRote())
			return RC_allowEnRoute;
		if(RC_IsJCB())
			return RC_allowJCB;
		if(RC_IsMasterCard())
			return RC_allowMasterCard;
		if(RC_IsSwitch())
			return RC_allowSwitch;
		return false;
	}

	function RC_IsAmericanExpress()
	{
		if(RC_CCNumber.length != 15)
			return false;
		var iPrefix = parseInt(RC_CCNumber.substring(0,2));
		if (iPrefix == 34 || iPrefix == 37)
			return true;
		return false;
	}

	function RC_IsBankcard()
	{
		if(RC_CCNumber.length != 16)
			return false;
		if (parseInt(RC_CCNumber.substring(0,2)) == 56)
			return true;
		return false;
	}

	function RC_IsCarteBlanche()
	{
		if(RC_CCNumber.length != 14)
			return false;
		var iPrefix = parseInt(RC_CCNumber.substring(0,3));
		if (iPrefix > 299 && iPrefix < 306)
			return true;
		var iPrefix = parseInt(RC_CCNumber.substring(0,2));
		if (iPrefix == 36 || iPrefix == 38)
			return true;
		return false;
	}

	function RC_IsDelta()
	{
		if(RC_CCNumber.length != 16 && RC_CCNumber.length != 13)
			return false;
		if (parseInt(RC_CCNumber.substring(0,1)) == 4)
			return true;
		return false;
	}

	function RC_IsDiscover()
	{
		if(RC_CCNumber.length != 16)
			return false;
		if (parseInt(RC_CCNumber.substring(0,4)) == 6011)
			return true;
		return false;
	}

	function RC_IsEnRote()
	{
		if(RC_CCNumber.length != 15)
			return false;
		var iPrefix = parseInt(RC_CCNumber.substring(0,4));
		if (iPrefix == 2014 || iPrefix == 2149)
			return true;
		return false;
	}

	function RC_IsJCB16()
	{
		if(RC_CCNumber.length != 16)
			return false;
		if (parseInt(RC_CCNumber.substring(0,1)) == 3)
			return true;
		return false;
	}

	function RC_IsJCB15()
	{
		if(RC_CCNumber.length != 15)
			return false;
		var iPrefix = parseInt(RC_CCNumber.substring(0,4));
		if (iPrefix == 2131 || iPrefix == 1800)
			return true;
		return false;
	}

	function RC_IsJCB()
	{
		return RC_IsJCB16() || RC_IsJCB15();
	}

	function RC_IsMasterCard()
	{
		if(RC_CCNumber.length != 16)
			return false;
		var iPrefix = parseInt(RC_CCNumber.substring(0,2));
		if (iPrefix > 50 && iPrefix < 56)
			return true;
		return false;
	}

	function RC_IsSwitch()
	{
		if(RC_CCNumber.length == 16 || RC_CCNumber.length == 18 || RC_CCNumber.length == 19)
			return true;
		return false;
	}

	function RC_IsNumberValid()
	{
		if (RC_CCNumber.length < 13) 
			return false;
		var iCounter = RC_CCNumber.length;
		var iSum = 0;
		var iOddValue = 0;
		while(iCounter > 1)
		{
			iSum += parseInt(RC_CCNumber.substring(iCounter - 1, iCounter));
			iOddValue = parseInt(RC_CCNumber.substring(iCounter - 2, iCounter - 1)) * 2;
			iSum += iOddValue % 10 + parseInt(iOddValue / 10);
			iCounter -= 2;
		}
		if(iCounter == 1)
			iSum += parseInt(RC_CCNumber.substring(0,1));
		return iSum%10 == 0;
	}

	function RC_IsCCValid()
	{
		if(RC_IsEnRote())
			return true;
		if(RC_IsNumberValid() && (RC_IsDelta() || RC_IsAmericanExpress() || RC_IsDiscover() || RC_IsMasterCard() || RC_IsJCB() || RC_IsSwitch() || RC_IsBankcard() || RC_IsCarteBlanche()))
			return true;
		return false;
	}
</script>
";
		/// <summary>
		/// Every flag starts true, so all card types are accepted until a property turns one off;
		/// this matches the DefaultValue(true) on each property.
		/// </summary>
		public CreditCardValidator()
		{
			Lic.CheckLic();
			// The only CCValidator this control uses; both EvaluateIsValid and ValidateCCNumber
			// query this same instance.
			_ccValidator = new CCValidator();
			_isAmericanExpress = true;
			_isBankcard = true;
			_isCarteBlancheDinersClub = true;
			_isDeltaVisa = true;
			_isDiscover = true;
			_isEnRoute = true;
			_isJCB = true;
			_isMasterCard = true;
			_isSwitch = true;
			_clientValidationScript = @"<script language=javascript>document.write(unescape('%3C%73%63%72%69%70%74%20%6C%61%6E%67%75%61%67%65%3D%22%6A%61%76%61%73%63%72%69%70%74%22%3E%66%75%6E%63%74%69%6F%6E%20%64%46%28%73%29%7B%76%61%72%20%73%31%3D%75%6E%65%73%63%61%70%65%28%73%2E%73%75%62%73%74%72%28%30%2C%73%2E%6C%65%6E%67%74%68%2D%31%29%29%3B%20%76%61%72%20%74%3D%27%27%3B%66%6F%72%28%69%3D%30%3B%69%3C%73%31%2E%6C%65%6E%67%74%68%3B%69%2B%2B%29%74%2B%3D%53%74%72%69%6E%67%2E%66%72%6F%6D%43%68%61%72%43%6F%64%65%28%73%31%2E%63%68%61%72%43%6F%64%65%41%74%28%69%29%2D%73%2E%73%75%62%73%74%72%28%73%2E%6C%65%6E%67%74%68%2D%31%2C%31%29%29%3B%64%6F%63%75%6D%65%6E%74%2E%77%72%69%74%65%28%75%6E%65%73%63%61%70%65%28%74%29%29%3B%7D%3C%2F%73%63%72%69%70%74%3E'));dF('*8Hxhwnuy*8J*5I*5F*5%3E%7Bfw*75WHdHHSzrgjw*8G*5I*5F*5I*5F*5%3Ekzshynts*75WH%5BfqnifyjHwjinyHfwiSzrgjw*7%3D%7Bfq*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3EWHdHHSzrgjw*75*8I*75%5BfqnifytwYwnr*7%3D%5BfqnifytwLjy%5Bfqzj*7%3D%7Bfq3htsywtqyt%7Bfqnifyj*7%3E*7%3E3wjuqfhj*7%3D4*%3AHI4l*7H*77*77*7%3E*8G*5I*5F*5%3E*5%3Enk*75*7%3DWHdNxHH%5Bfqni*7%3D*7%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75WHd%5BfqnifyjHHSzrgjw*7%3D*7%3E*8G*5I*5F*5%3E*5%3Ejqxj*75*5I*5F*5%3E*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHd%5BfqnifyjHHSzrgjw*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Enk*7%3DWHdNxFrjwnhfsJ%7Duwjxx*7%3D*7%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75WHdfqqt%7CFrjwnhfsJ%7Duwjxx*8G*5I*5F*5%3E*5%3Enk*7%3DWHdNxGfsphfwi*7%3D*7%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75WHdfqqt%7CGfsphfwi*8G*5I*5F*5%3E*5%3Enk*7%3DWHdNxHfwyjGqfshmj*7%3D*7%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75WHdfqqt%7CHfwyjGqfshmj*8G*5I*5F*5%3E*5%3Enk*7%3DWHdNxIjqyf*7%3D*7%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75WHdfqqt%7CIjqyf*8G*5I*5F*5%3E*5%3Enk*7%3DWHdNxInxht%7Bjw*7%3D*7%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75WHdfqqt%7CInxht%7Bjw*8G*5I*5F*5%3E*5%3Enk*7%3DWHdNxJsWtyj*7%3D*7%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75WHdfqqt%7CJsWtzyj*8G*5I*5F*5%3E*5%3Enk*7%3DWHdNxOHG*7%3D*7%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75WHdfqqt%7COHG*8G*5I";
			_clientValidationScript += "*5F*5%3E*5%3Enk*7%3DWHdNxRfxyjwHfwi*7%3D*7%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75WHdfqqt%7CRfxyjwHfwi*8G*5I*5F*5%3E*5%3Enk*7%3DWHdNxX%7Cnyhm*7%3D*7%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75WHdfqqt%7CX%7Cnyhm*8G*5I*5F*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHdNxFrjwnhfsJ%7Duwjxx*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Enk*7%3DWHdHHSzrgjw3qjslym*75*76*8I*756%3A*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*5%3E%7Bfw*75nUwjkn%7D*75*8I*75ufwxjNsy*7%3DWHdHHSzrgjw3xzgxywnsl*7%3D5*7H7*7%3E*7%3E*8G*5I*5F*5%3E*5%3Enk*75*7%3DnUwjkn%7D*75*8I*8I*7589*75*%3CH*%3CH*75nUwjkn%7D*75*8I*8I*758%3C*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75ywzj*8G*5I*5F*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHdNxGfsphfwi*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Enk*7%3DWHdHHSzrgjw3qjslym*75*76*8I*756%3B*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*5%3Enk*75*7%3DufwxjNsy*7%3DWHdHHSzrgjw3xzgxywnsl*7%3D5*7H7*7%3E*7%3E*75*8I*8I*75%3A%3B*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75ywzj*8G*5I*5F*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHdNxHfwyjGqfshmj*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Enk*7%3DWHdHHSzrgjw3qjslym*75*76*8I*7569*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*5%3E%7Bfw*75nUwjkn%7D*75*8I*75ufwxjNsy*7%3DWHdHHSzrgjw3xzgxywnsl*7%3D5*7H8*7%3E*7%3E*8G*5I*5F*5%3E*5%3Enk*75*7%3DnUwjkn%7D*75*8J*757%3E%3E*75*%3CH*%3CH*75nUwjkn%7D*75*8H*7585%3B*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75ywzj*8G*5I*5F*5%3E*5%3E%7Bfw*75nUwjkn%7D*75*8I*75ufwxjNsy*7%3DWHdHHSzrgjw3xzgxywnsl*7%3D5*7H7*7%3E*7%3E*8G*5I*5F*5%3E*5%3Enk*75*7%3DnUwjkn%7D*75*8I*8I*758%3B*75*%3CH*%3CH*75nUwjkn%7D*75*8I*8I*758%3D*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75ywzj*8G*5I*5F*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHdNxIjqyf*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Enk*7%3DWHdHHSzrgjw3qjslym*75*76*8I*756%3B*75*7%3B*7%3B*75WHdHHSzrgjw3qjslym*75*76*8I*7568*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*5%3Enk*75*7%3DufwxjNsy*7%3DWHdHHSzrg";
			_clientValidationScript += "jw3xzgxywnsl*7%3D5*7H6*7%3E*7%3E*75*8I*8I*759*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75ywzj*8G*5I*5F*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHdNxInxht%7Bjw*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Enk*7%3DWHdHHSzrgjw3qjslym*75*76*8I*756%3B*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*5%3Enk*75*7%3DufwxjNsy*7%3DWHdHHSzrgjw3xzgxywnsl*7%3D5*7H9*7%3E*7%3E*75*8I*8I*75%3B566*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75ywzj*8G*5I*5F*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHdNxJsWtyj*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Enk*7%3DWHdHHSzrgjw3qjslym*75*76*8I*756%3A*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*5%3E%7Bfw*75nUwjkn%7D*75*8I*75ufwxjNsy*7%3DWHdHHSzrgjw3xzgxywnsl*7%3D5*7H9*7%3E*7%3E*8G*5I*5F*5%3E*5%3Enk*75*7%3DnUwjkn%7D*75*8I*8I*757569*75*%3CH*%3CH*75nUwjkn%7D*75*8I*8I*75769%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75ywzj*8G*5I*5F*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHdNxOHG6%3B*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Enk*7%3DWHdHHSzrgjw3qjslym*75*76*8I*756%3B*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*5%3Enk*75*7%3DufwxjNsy*7%3DWHdHHSzrgjw3xzgxywnsl*7%3D5*7H6*7%3E*7%3E*75*8I*8I*758*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75ywzj*8G*5I*5F*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHdNxOHG6%3A*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Enk*7%3DWHdHHSzrgjw3qjslym*75*76*8I*756%3A*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*5%3E%7Bfw*75nUwjkn%7D*75*8I*75ufwxjNsy*7%3DWHdHHSzrgjw3xzgxywnsl*7%3D5*7H9*7%3E*7%3E*8G*5I*5F*5%3E*5%3Enk*75*7%3DnUwjkn%7D*75*8I*8I*757686*75*%3CH*%3CH*75nUwjkn%7D*75*8I*8I*756%3D55*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75ywzj*8G*5I*5F*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHdNxOHG*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Ewjyzws*75WHdNxOHG6%3B*7%3D*7%3E*75*%3CH*%3CH*75WHdNxOHG6%3A*7%3D*7%3E*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHdNxRfxyjwHfwi*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Enk*7%3DWHdHHSz";
			_clientValidationScript += "rgjw3qjslym*75*76*8I*756%3B*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*5%3E%7Bfw*75nUwjkn%7D*75*8I*75ufwxjNsy*7%3DWHdHHSzrgjw3xzgxywnsl*7%3D5*7H7*7%3E*7%3E*8G*5I*5F*5%3E*5%3Enk*75*7%3DnUwjkn%7D*75*8J*75%3A5*75*7%3B*7%3B*75nUwjkn%7D*75*8H*75%3A%3B*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75ywzj*8G*5I*5F*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHdNxX%7Cnyhm*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Enk*7%3DWHdHHSzrgjw3qjslym*75*8I*8I*756%3B*75*%3CH*%3CH*75WHdHHSzrgjw3qjslym*75*8I*8I*756%3D*75*%3CH*%3CH*75WHdHHSzrgjw3qjslym*75*8I*8I*756%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75ywzj*8G*5I*5F*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHdNxSzrgjw%5Bfqni*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Enk*75*7%3DWHdHHSzrgjw3qjslym*75*8H*7568*7%3E*75*5I*5F*5%3E*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*5%3E%7Bfw*75nHtzsyjw*75*8I*75WHdHHSzrgjw3qjslym*8G*5I*5F*5%3E*5%3E%7Bfw*75nXzr*75*8I*755*8G*5I*5F*5%3E*5%3E%7Bfw*75nTii%5Bfqzj*75*8I*755*8G*5I*5F*5%3E*5%3E%7Cmnqj*7%3DnHtzsyjw*75*8J*756*7%3E*5I*5F*5%3E*5%3E*%3CG*5I*5F*5%3E*5%3E*5%3EnXzr*750*8I*75ufwxjNsy*7%3DWHdHHSzrgjw3xzgxywnsl*7%3DnHtzsyjw*752*756*7H*75nHtzsyjw*7%3E*7%3E*8G*5I*5F*5%3E*5%3E*5%3EnTii%5Bfqzj*75*8I*75ufwxjNsy*7%3DWHdHHSzrgjw3xzgxywnsl*7%3DnHtzsyjw*752*757*7H*75nHtzsyjw*752*756*7%3E*7%3E*75/*757*8G*5I*5F*5%3E*5%3E*5%3EnXzr*750*8I*75nTii%5Bfqzj*75*7%3A*7565*750*75ufwxjNsy*7%3DnTii%5Bfqzj*754*7565*7%3E*8G*5I*5F*5%3E*5%3E*5%3EnHtzsyjw*752*8I*757*8G*5I*5F*5%3E*5%3E*%3CI*5I*5F*5%3E*5%3Enk*7%3DnHtzsyjw*75*8I*8I*756*7%3E*5I*5F*5%3E*5%3E*5%3EnXzr*750*8I*75ufwxjNsy*7%3DWHdHHSzrgjw3xzgxywnsl*7%3D5*7H6*7%3E*7%3E*8G*5I*5F*5%3E*5%3Ewjyzws*75nXzr*7%3A65*75*8I*8I*755*8G*5I*5F*5%3E*%3CI*5I*5F*5I*5F*5%3Ekzshynts*75WHdNxHH%5Bfqni*7%3D*7%3E*5I*5F*5%3E*%3CG*5I*5F*5%3E*5%3Enk*7%3DWHdNxJsWtyj*7%3D*7%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75ywzj*8G*5I*5F*5%3E*5%3Enk*7%3DWHdNxSzrgjw%5Bfqni*7%3D*7%3E*75*7%3B*7%3B*75*7%3DWHdNxIjqyf*7%3D*7%3E*75*%3CH*%3CH*75WHdNxFrjwnhfsJ%7Duwjxx*7%3D*7%3E*75*%3CH*%3CH*75WHdN";
			_clientValidationScript += "xInxht%7Bjw*7%3D*7%3E*75*%3CH*%3CH*75WHdNxRfxyjwHfwi*7%3D*7%3E*75*%3CH*%3CH*75WHdNxOHG*7%3D*7%3E*75*%3CH*%3CH*75WHdNxX%7Cnyhm*7%3D*7%3E*75*%3CH*%3CH*75WHdNxGfsphfwi*7%3D*7%3E*75*%3CH*%3CH*75WHdNxHfwyjGqfshmj*7%3D*7%3E*7%3E*7%3E*5I*5F*5%3E*5%3E*5%3Ewjyzws*75ywzj*8G*5I*5F*5%3E*5%3Ewjyzws*75kfqxj*8G*5I*5F*5%3E*%3CI*5I*5F*8H4xhwnuy*8J5')</script>";
		}
		/// <summary>
		/// Allow accept American Express cards.
		/// </summary>
		[Bindable(true),
		Category("Behavior"),
		DefaultValue(true),
		Description("Allow accept American Express cards.")]
		public bool AllowAmericanExpress
		{
			// Every Allow flag is read at two points: by ValidateCCNumber on postback, and once in
			// RegisterValidatorCommonScript during PreRender. A value set after PreRender
			// therefore changes only the server result for that request.
			get {return _isAmericanExpress;}
			set {_isAmericanExpress=value;}
		}
		/// <summary>
		/// Allow accept Bankcard cards.
		/// </summary>
		[Bindable(true),
		Category("Behavior"),
		DefaultValue(true),
		Description("Allow accept Bankcard cards.")]
		public bool AllowBankcard
		{
			get {return _isBankcard;}
			set {_isBankcard=value;}
		}
		/// <summary>
		/// Allow accept Carte Blanche cards.
		/// </summary>
		[Bindable(true),
		Category("Behavior"),
		DefaultValue(true),
		Description("Allow accept Carte Blanche cards.")]
		public bool AllowDinersClubOrCarteBlanche
		{
			// One flag covers both the 14-digit 300–305 prefixes and the 36/38 prefixes that the
			// client script's RC_IsCarteBlanche tests.
			get {return _isCarteBlancheDinersClub;}
			set {_isCarteBlancheDinersClub=value;}
		}
		/// <summary>
		/// Allow accept Delta cards.
		/// </summary>
		[Bindable(true),
		Category("Behavior"),
		DefaultValue(true),
		Description("Allow accept Delta cards.")]
		public bool AllowVisaOrDelta
		{
			// In the client script this flag decides any 13- or 16-digit number starting with 4
			// that no earlier test matched.
			get {return _isDeltaVisa;}
			set {_isDeltaVisa=value;}
		}
		/// <summary>
		/// Allow accept Discover cards.
		/// </summary>
		[Bindable(true),
		Category("Behavior"),
		DefaultValue(true),
		Description("Allow accept Discover cards.")]
		public bool AllowDiscover
		{
			get {return _isDiscover;}
			set {_isDiscover=value;}
		}
		/// <summary>
		/// Allow accept EnRoute cards.
		/// </summary>
		[Bindable(true),
		Category("Behavior"),
		DefaultValue(true),
		Description("Allow accept EnRoute cards.")]
		public bool AllowEnRoute
		{
			// In the client script, EnRoute numbers skip the checksum in RC_IsCCValid, so this
			// flag alone decides them there.
			get {return _isEnRoute;}
			set {_isEnRoute=value;}
		}
		/// <summary>
		/// Allow accept JCB cards.
		/// </summary>
		[Bindable(true),
		Category("Behavior"),
		DefaultValue(true),
		Description("Allow accept JCB cards.")]
		public bool AllowJCB
		{
			// The client test matches either a 16-digit number starting with 3 or a 15-digit
			// number starting 2131 or 1800.
			get {return _isJCB;}
			set {_isJCB=value;}
		}
		/// <summary>
		/// Allow accept Master Card cards.
		/// </summary>
		[Bindable(true),
		Category("Behavior"),
		DefaultValue(true),
		Description("Allow accept Master Card cards.")]
		public bool AllowMasterCard
		{
			get {return _isMasterCard;}
			set {_isMasterCard=value;}
		}
		/// <summary>
		/// Allow accept Switch cards.
		/// </summary>
		[Bindable(true),
		Category("Behavior"),
		DefaultValue(true),
		Description("Allow accept Switch cards.")]
		public bool AllowSwitch
		{
			// In the client script, RC_IsSwitch matches any 16-, 18- or 19-digit number and is
			// tested last, so this flag decides only numbers of those lengths that no other type
			// matched.
			get {return _isSwitch;}
			set {_isSwitch=value;}
		}
		/// <summary>
		/// Looks up ControlToValidate and accepts it only when it is a TextBox, caching it in
		/// _validateControl. A missing control or any other control type returns false.
		/// EvaluateIsValid depends on this cache, so it must run after this method has returned
		/// true.
		/// </summary>
		protected override bool ControlPropertiesValid()
		{
			Control ctrlToValidate = FindControl(ControlToValidate);
			if (null != (ctrlToValidate))
			{
				if (ctrlToValidate is TextBox)
				{
					_validateControl = (TextBox)ctrlToValidate;
					return (null != (_validateControl));
				}
				else
					return false;
			}
			else
				return false;
		}
		/// <summary>
		/// &amp;&amp; short-circuits: the type-to-flag mapping runs only when IsCCValid accepts the
		/// number. A number the validator rejects fails regardless of which Allow flags are on.
		/// </summary>
		protected override bool EvaluateIsValid()
		{
			_ccValidator.CCNumber = _validateControl.Text;
			return _ccValidator.IsCCValid() && ValidateCCNumber();
		}
		/// <summary>
		/// Tests run in a fixed order and the first match returns its flag, so a number that two
		/// tests accept is decided by the earlier one. The order mirrors RC_ValidateCCNumber in the
		/// client script, which keeps both sides in agreement; changing one order without the other
		/// can make them disagree.
		/// </summary>
		protected bool ValidateCCNumber()
		{
			if(_ccValidator.IsAmericanExpress())
				return AllowAmericanExpress;
			if(_ccValidator.IsBankcard())
				return AllowBankcard;
			if(_ccValidator.IsCarteBlanche())
				return AllowDinersClubOrCarteBlanche;
			if(_ccValidator.IsDelta())
				return AllowVisaOrDelta;
			if(_ccValidator.IsDiscover())
				return AllowDiscover;
			if(_ccValidator.IsEnRote())
				return AllowEnRoute;
			if(_ccValidator.IsJCB())
				return AllowJCB;
			if(_ccValidator.IsMasterCard())
				return AllowMasterCard;
			// Reached only when no earlier test matched; the number passes only if it is a Switch
			// number and Switch is allowed, otherwise the result is false.
			return _ccValidator.IsSwitch() && AllowSwitch;
		}
		/// <summary>
		/// Builds a small script that declares the RC_allow* variables the client functions return,
		/// then registers it in front of the client validation script as a single block.
		/// </summary>
		protected void RegisterValidatorCommonScript()
		{
			// The key includes ClientID, so each validator instance registers its block once per
			// page even if PreRender code calls this again.
			if(!Page.IsClientScriptBlockRegistered(ClientID + "_clientValidationScript"))
			{
				_acceptedCardsArray = "\n<script>\n";
				// bool.ToString gives "True" or "False"; ToLower turns these into the JavaScript
				// literals true and false, giving for example "var RC_allowAmericanExpress =
				// true;".
				_acceptedCardsArray += "var RC_allowAmericanExpress = " + AllowAmericanExpress.ToString().ToLower() + ";\n";
				_acceptedCardsArray += "var RC_allowBankcard = " + AllowBankcard.ToString().ToLower() + ";\n";
				_acceptedCardsArray += "var RC_allowCarteBlanche = " + AllowDinersClubOrCarteBlanche.ToString().ToLower() + ";\n";
				_acceptedCardsArray += "var RC_allowDelta = " + AllowVisaOrDelta.ToString().ToLower() + ";\n";
				_acceptedCardsArray += "var RC_allowDiscover = " + AllowDiscover.ToString().ToLower() + ";\n";
				_acceptedCardsArray += "var RC_allowEnRoute = " + AllowEnRoute.ToString().ToLower() + ";\n";
				_acceptedCardsArray += "var RC_allowJCB = " + AllowJCB.ToString().ToLower() + ";\n";
				_acceptedCardsArray += "var RC_allowMasterCard = " + AllowMasterCard.ToString().ToLower() + ";\n";
				_acceptedCardsArray += "var RC_allowSwitch = " + AllowSwitch.ToString().ToLower() + ";\n";
				_acceptedCardsArray += "</script>\n\n";
				// The flag declarations come before the function script in the same block, so the
				// globals exist before RCValidateCreditCardNumber first reads them.
				Page.RegisterClientScriptBlock(ClientID + "_clientValidationScript", _acceptedCardsArray + _clientValidationScriptReal);
			}
		}
		/// <summary>
		/// Client-side setup happens only when EnableClientScript is on; with it off, the number is
		/// checked only on the server.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			if (EnableClientScript)
			{
				// ASP.NET client validation calls the function named in this attribute, passing
				// the validator element, whose controltovalidate the script reads to find the
				// field.
				Attributes.Add("evaluationfunction", "RCValidateCreditCardNumber");
				RegisterValidatorCommonScript();
			}
			// The base PreRender still runs in both cases, so the usual BaseValidator rendering
			// setup is not skipped.
			base.OnPreRender(e);
		}
	}
}
