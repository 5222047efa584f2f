/*
 * Checks, for each sample number, the vendor that CCValidator names and whether IsCCValid accepts
 * it; spaces and dashes in the input must not matter, and an empty number gives Unknown and not
 * valid.
 */
using PribeVex.ECommerce;
using Xunit;

namespace PribeVex.Tests
{
	public class CCValidatorTests
	{
		[Theory]
		[InlineData("4111 1111 1111 1111", "Visa or Delta", true)]
		[InlineData("5500-0000-0000-0004", "MasterCard", true)]
		[InlineData("3400 0000 0000 009", "American Express", true)]
		[InlineData("6011-0000-0000-0004", "Discover", true)]
		[InlineData("3000 0000 0000 04", "Diners Club or Carte Blanche", true)]
		[InlineData("2014 0000 0000 001", "EnRote", true)]
		[InlineData("2131 0000 0000 001", "JCB", true)]
		[InlineData("5610 0000 0000 0001", "Bankcard", true)]
		[InlineData("6331 1019 9999 0016", "Switch", true)]
		[InlineData("4111 1111 1111 1112", "Visa or Delta", false)]
		[InlineData("", "Unknown", false)]
		public void VendorAndValidity(string number, string vendor, bool valid)
		{
			CCValidator validator = new CCValidator();
			validator.CCNumber = number;
			Assert.Equal(vendor, validator.Vendor);
			Assert.Equal(valid, validator.IsCCValid());
		}
	}
}
