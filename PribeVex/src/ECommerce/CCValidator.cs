/*
 * Checks a card number string against per-brand length and prefix rules and a Luhn checksum. The
 * CCNumber setter strips every non-digit, so the later Substring and int.Parse calls only ever see
 * digits. Most brand methods check the length before parsing a leading prefix, which keeps short
 * input from throwing. IsCCValid combines them: a 15-digit number starting 2014 or 2149 passes
 * with no checksum, and any other number must pass the checksum and also match at least one brand
 * test.
 */
using System;
using System.Text.RegularExpressions;

namespace PribeVex.ECommerce
{
    class CCValidator
    {
        private String m_CCNumber;
        public String CCNumber {
            get {
                return m_CCNumber;
            }
            set {
                // \D matches any non-digit, so "4111-1111 1111 1111" is stored as 16 digits; input
                // with no digits is stored as an empty string, which every check rejects.
                m_CCNumber = Regex.Replace(value, @"\D", "");
            }
        }

        public CCValidator() {
            this.CCNumber = "";
        }

        public CCValidator(String sCCNumber) {
            this.CCNumber = sCCNumber;
        }

        public bool IsMasterCard()
        {
            int first2;

            // Checking the length first guarantees Substring(0, 2) has two digits to read.
            if (this.CCNumber.Length != 16)
            {
                return false;
            }
            first2 = int.Parse(this.CCNumber.Substring(0, 2));
            // Accepts first two digits 51 to 55 inclusive, e.g. "5412…" gives 54.
            if ((first2>50) && (first2<56))
            {
                return true;
            }
            return false;			

        }

        public bool IsVisa()
        {
            // Visa accepts 13 or 16 digits, both starting with 4.
            if ((this.CCNumber.Length != 16)&&(this.CCNumber.Length != 13))
            {
                return false;
            }
            if (int.Parse(this.CCNumber.Substring(0,1)) == 4)
            {
                return true;
            }
            return false;

        }

        public bool IsDelta()
        {
            return IsVisa();
        }

        public bool IsAmericanExpress()
        {
            int first2;

            if (this.CCNumber.Length != 15)
            {
                return false;
            }

            first2 = int.Parse(this.CCNumber.Substring(0, 2));
            if ((first2==34)||(first2==37))
            {
                return true;
            }
            return false;

        }

        public bool IsDiscover()
        {
            if (this.CCNumber.Length != 16)
            {
                return false;
            }
            // The first four digits are parsed as one number, so only the exact prefix 6011
            // matches.
            if (int.Parse(this.CCNumber.Substring(0,4)) == 6011)
            {
                return true;
            }
            return false;

        }

        protected bool IsJCB16() {
            if (this.CCNumber.Length != 16)
            {
                return false;
            }
            // Any 16-digit number starting with 3 counts as JCB here.
            if (int.Parse(this.CCNumber.Substring(0, 1)) == 3)
            {
                return true;
            }
            return false;

        }

        protected bool IsJCB15()
        {
            int first4;
            if (this.CCNumber.Length != 15)
            {
                return false;
            }

            first4 = int.Parse(this.CCNumber.Substring(0, 4));

            // 15-digit JCB numbers must begin 2131 or 1800.
            if ((first4 == 2131)||(first4== 1800))
            {
                return true;
            }
            return false;
        }

        public bool IsJCB()
        {
            return (this.IsJCB15()||this.IsJCB16());
        }

        public bool IsEnRote()
        {
            int first4;
            if (this.CCNumber.Length != 15)
            {
                return false;
            }

            first4 = int.Parse(this.CCNumber.Substring(0, 4));

            if ((first4 == 2014) || (first4 == 2149))
            {
                return true;
            }
            return false;

        }

        public bool IsDinersClub()
        {
            int first3;
            int first2;

            if (this.CCNumber.Length != 14)
            {
                return false;
            }

            first3 = int.Parse(this.CCNumber.Substring(0, 3));

            // A 14-digit number starting 300 to 305 matches before the two-digit prefixes 36 and
            // 38 are tried.
            if ((first3 > 299) && (first3 < 306))
            {
                return true;
            }

            first2 = int.Parse(this.CCNumber.Substring(0, 2));
            if ((first2 == 36) || (first2 == 38))
            {
                return true;
            }
            return false;
        }

        public bool IsCarteBlanche()
        {
            return this.IsDinersClub();
        }
        
        public bool IsBankcard()
        {
            if (this.CCNumber.Length != 16)
            {
                return false;
            }
            if (int.Parse(this.CCNumber.Substring(0,2)) == 56)
            {
                return true;
            }
            return false;
        }

        public bool IsSwitch()
        {

            // Only the length is tested, so any 16-, 18- or 19-digit number passes whatever its
            // prefix.
            if (this.CCNumber.Length != 16 && this.CCNumber.Length != 18 && this.CCNumber.Length != 19)
            {
                return false;
            }
            return true;

        }

        protected bool IsNumberValid()
        {
            // LUHN Formula for validation of credit card numbers.
            int i;
            int weight;
            int length;
            int sum;

            if (this.CCNumber.Length < 13)
            {
                return false;
            }

            sum = 0;

            // Starting at the last digit, each pass adds that digit unchanged and the digit to its
            // left doubled. For "79927398713" the passes end at i = 0 with a sum of 63, and adding
            // the leading 7 gives 70, which is valid.
            length = this.CCNumber.Length - 1;
            i = length;
            while (i > 0)
            {
                sum += int.Parse(this.CCNumber.Substring(i, 1));// take last digit 

                weight = (int.Parse(this.CCNumber.Substring(i - 1, 1))) * 2;// weight 2 ,1 ,2 ,1........
                // A doubled digit is at most 18, so modulo plus division by ten sums its digits,
                // e.g. 16 gives 1 + 6 = 7.
                sum += ((weight % 10) + (weight / 10));

                i = i - 2;
            }

            // With an even digit count the loop ends at i = -1 and the leading digit was already
            // doubled; only an odd count leaves index 0 unread.
            if (i == 0)                                           // if number of digits are ODD
                sum += int.Parse(this.CCNumber.Substring(0, 1));  // Add first digit;

            return (sum % 10) == 0;
        }

        public bool IsCCValid()
        {
            // En Route numbers are accepted without the checksum.
            if (this.IsEnRote()) {return true;}

            if (this.IsNumberValid())
            {
                // Any single match is enough, so the order of these tests does not change the
                // result.
                if (   this.IsVisa()
                    || this.IsAmericanExpress()
                    || this.IsDiscover()
                    || this.IsMasterCard()
                    || this.IsJCB()
                    || this.IsSwitch()
                    || this.IsBankcard()
                    || this.IsDinersClub()
                   )
                {
                    return true;
                }
            }
            return false;
        }

    }
}
