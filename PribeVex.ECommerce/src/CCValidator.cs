/*
 * Classifies a card number by its length and leading digits, and checks it with the Luhn checksum.
 * The CCNumber setter keeps only digits, so every test works on a pure digit string. Each test
 * checks the length before reading a prefix, which keeps each Substring in range. Vendor reports
 * the first test that matches, and IsCCValid needs the checksum plus any test.
 */
using System;
using System.Text.RegularExpressions;

namespace PribeVex.ECommerce
{
  public class CCValidator
  {
    private string m_CCNumber;

    public string CCNumber
    {
      get{ return m_CCNumber; }
      // Every non-digit character is dropped, so "4111-1111 1111 1111" is stored as sixteen
      // digits.
      set{ m_CCNumber = Regex.Replace(value, @"\D", ""); }
    }

    /// <summary>
    /// Runs the trial license check, which throws once the trial has run out, before starting with
    /// an empty number.
    /// </summary>
    public CCValidator()
    {
      Lic.CheckLic();
      CCNumber = "";
    }
    public CCValidator(string sCCNumber)
    {
      CCNumber = sCCNumber;
    }

    public string Vendor
    {
      // The first passing test wins, so the order matters. IsSwitch accepts any number of 16, 18
      // or 19 digits whatever its prefix, so it comes last, and a 16-digit number no earlier test
      // claims is reported as "Switch".
      get
      {
        if(IsAmericanExpress())
        {
          return "American Express";
        }

        if(IsBankcard())
        {
          return "Bankcard";
        }

        if(IsDinersClub())
        {
          return "Diners Club or Carte Blanche";
        }

        if(IsDiscover())
        {
          return "Discover";
        }

        if(IsEnRote())
        {
          return "EnRote";
        }

        if(IsJCB())
        {
          return "JCB";
        }

        if(IsMasterCard())
        {
          return "MasterCard";
        }

        if(IsVisa())
        {
          return "Visa or Delta";
        }

        if(IsSwitch())
        {
          return "Switch";
        }

        return "Unknown";
      }
    }

    public bool IsMasterCard()
    {
      if(CCNumber.Length!=16)return false;
      int prefix=Int32.Parse(CCNumber.Substring(0,2));
      if(prefix>50 && prefix<56)return true;
      return false;
    }
    public bool IsVisa()
    {
      if(CCNumber.Length!=16 && CCNumber.Length!=13)return false;
      if(Int32.Parse(CCNumber.Substring(0,1))==4)return true;
      return false;
    }
    public bool IsDelta()
    {
      return IsVisa();
    }
    public bool IsAmericanExpress()
    {
      if(CCNumber.Length!=15)return false;
      int prefix=Int32.Parse(CCNumber.Substring(0,2));
      if(prefix==34 || prefix==37)return true;
      return false;
    }
    public bool IsDiscover()
    {
      if(CCNumber.Length!=16)return false;
      if(Int32.Parse(CCNumber.Substring(0,4))==6011)return true;
      return false;
    }
    protected bool IsJCB16()
    {
      if(CCNumber.Length!=16)return false;
      if(Int32.Parse(CCNumber.Substring(0,1))==3)return true;
      return false;
    }
    protected bool IsJCB15()
    {
      if(CCNumber.Length!=15)return false;
      int prefix=Int32.Parse(CCNumber.Substring(0,4));
      if(prefix==2131 || prefix==1800)return true;
      return false;
    }
    public bool IsJCB()
    {
      return IsJCB15()||IsJCB16();
    }
    public bool IsEnRote()
    {
      if(CCNumber.Length!=15)return false;
      int prefix=Int32.Parse(CCNumber.Substring(0,4));
      if(prefix==2014 || prefix==2149)return true;
      return false;
    }
    public bool IsDinersClub()
    {
      if(CCNumber.Length!=14)return false;
      int prefix=Int32.Parse(CCNumber.Substring(0,3));
      if(prefix>299 && prefix<306)return true;
      prefix=Int32.Parse(CCNumber.Substring(0,2));
      if(prefix==36 || prefix==38)return true;

      return false;
    }
    public bool IsCarteBlanche()
    {
      return IsDinersClub();
    }
    public bool IsBankcard()
    {
      if(CCNumber.Length!=16)return false;
      if(Int32.Parse(CCNumber.Substring(0,2))==56)return true;
      return false;
    }
    public bool IsSwitch()
    {
      if(CCNumber.Length==16 ||
        CCNumber.Length==18 ||
        CCNumber.Length==19)return true;
      return false;
    }

    protected bool IsNumberValid()
    {
      // Luhn check, walking in pairs from the rightmost digit: the right digit of each pair is
      // added as it is, and the left one is doubled with the digits of the product summed (7
      // doubled is 14, giving 1+4). For "4111111111111111" the undoubled digits give 8 and the
      // doubled ones give 7×2+8 = 22, for a total of 30, so the number is valid.
      if(CCNumber.Length<13)return false;
      
      int start=CCNumber.Length-1;
      int total=0;
      int calc=0;

      while(start>0)
      {
        total+=Int32.Parse(CCNumber.Substring(start,1));

        calc=Int32.Parse(CCNumber.Substring(start-1,1))*2;
        total+=calc%10 + calc/10;
        
        start-=2;
      }
      // With an odd length the loop stops at index 0, whose digit is in an undoubled position;
      // with an even length start ends at -1.
      if(start==0)
        total+=Int32.Parse(CCNumber.Substring(0,1));

      return (total%10 == 0);
    }
    public bool IsCCValid()
    {
      if(IsEnRote())return true;//enRote card can't be validated
      //should be first condition
      if(IsNumberValid())
      {
        // A number that passes the checksum must still match at least one vendor test.
        if(IsVisa() || IsAmericanExpress() || IsDiscover() ||
          IsMasterCard() || IsJCB() || IsSwitch() || IsBankcard() ||
          IsDinersClub())return true;
      }
      return false;
    }
  }
}
