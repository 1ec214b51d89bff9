/*
 * Arbitrary-size signed integer arithmetic on decimal digit strings with a separate sign flag.
 * Constructors and the implicit int conversion normalize input so that the digits carry no
 * high-order zeros and zero carries a plus sign. Addition and subtraction choose between a
 * magnitude add and a magnitude subtract according to the operands' signs, and multiplication and
 * division are built on top of those and the comparison operators. Helpers at the end turn free
 * text into a number by keeping only digits and one leading minus.
 */
using System;
using System.Text;

namespace RamMachine.Structures.Math
{
	/// <summary>
	/// Integer represents an unlimited signed integer.
	/// </summary>
	/// <remarks>
	/// The magnitude is stored as a string of decimal digits, the lowest digit first.
	/// </remarks>
	public class Integer : ICloneable
	{
		//  FIELDS and PROPERTIES >>
		public int Length10 { get { return m_Number.Length; }}
		/// <summary>
		/// Valid because the digits carry no high-order zeros, so zero is exactly the one-digit
		/// string.
		/// </summary>
		public bool IsZero { get { return m_Number == "0"; } }
	    private string m_Number = "0";      // no point in using StringBuilder: we reassign almost in every operation.
	    private bool   m_PlusSign = true;
		// FIELDS and PROPERTIES <<		
		
		//  CONSTRUCTOR >> 
		public Integer()
		{
		}
		
		public Integer(Integer integer)
		{
			this.m_PlusSign = integer.m_PlusSign;
			this.m_Number = integer.m_Number;			
		}

		/// <summary>
		/// Expects at least one character; an empty string fails on the first-character check, and
		/// GetParsedIntegerAsString guards against that by returning null.
		/// </summary>
		public Integer(string stringNumber)
		{
			ConvertString(stringNumber);
			StringReverse();
			CutTrailingZeros();
			// "-00" is zero only once its zeros are trimmed, so the sign is mended here too.
			if (IsZero) m_PlusSign = true;
		}
        
        /// <summary>
        /// int.ToString never yields high-order zeros, so no trimming is needed here.
        /// </summary>
        public Integer(int intNumber)
		{
			ConvertString(intNumber.ToString());
			StringReverse();
		}

	    public static implicit operator Integer(int intNumber)
		{
			// Lets int values mix with Integer in comparisons and arithmetic, such as x >= 0 or MM
			// * 10.
			return new Integer(intNumber.ToString());
		}
		
		// CONSTRUCTOR <<
		
		private void ConvertString(string stringNumber)
		{
			// not checking if the first character is plus sign (for space critical applications)
		    if (stringNumber[0] == '-')
		    {
		        m_PlusSign = false;
		        this.m_Number = stringNumber.Substring(1);
		    }
		    else
		    {
		        m_PlusSign = true;
		        m_Number = stringNumber;
		    }
		    // Turns '-0' into a positive zero straight away.
		    if (this.IsZero)
		    {
		        this.m_PlusSign = true;
		    }
		}
		
		private int CompareEqualLengthString(string stringNumber)
		{
			// Walks from the most significant digit down and returns on the first difference; both
			// strings must have equal length. E.g. 352 against 329, stored as '253' and '923',
			// differ at the middle digit and give 1.
			for(int i = Length10 - 1; i >= 0; i--)
			{
				if(m_Number[i] < stringNumber[i])
				{
					return -1;
				}
				else if(m_Number[i] > stringNumber[i])
				{
					return 1;
				}
			} 
			return 0;
		}
		
	    private void StringReverse()
		{
			if(Length10 < 2)
			{
				return;
			}
			m_Number = StringReverse(m_Number);
		}

		private static string StringReverse(string input)
		{
			StringBuilder temp = new StringBuilder(input.Length);
			for(int i = input.Length - 1; i >= 0; i--)
			{
				temp.Append(input[i]);
			}
			return temp.ToString();
		}
		    
	    public static Integer operator -(Integer integer)
		{
		    // Zero stays positive; any other value flips its sign on a copy, leaving the operand
		    // unchanged.
		    Integer temp = new Integer(integer);
			if (!integer.IsZero)
			{
				temp.m_PlusSign = !integer.m_PlusSign;
			}		
			return temp;
		}
		
		public bool Equals(Integer integer)
		{
			// Length and sign are checked first; null (or another type passed to Equals(object))
			// is never equal.
			if((integer == null) || (this.Length10 != integer.Length10) || (this.m_PlusSign != integer.m_PlusSign))
			{
				return false;
			}
			return string.Compare(this.m_Number, 0, integer.m_Number, 0, this.Length10) == 0;
		}
		
		// Less is true for <= and false for >=
		public static bool LessOrGreaterAndEqualOperator(Integer I1, Integer I2, bool Less) 
		{
		  // Equality is settled first, so every later branch deals with a strict order. With
		  // opposite signs the negative value is smaller; with both positive the longer magnitude
		  // is larger; with both negative the longer magnitude is smaller, e.g. -25 <= -3 is true
		  // because -25 has more digits.
		  if (I1.Equals(I2)) 
			return true;
		  if (!I1.m_PlusSign && I2.m_PlusSign ) 
			return Less;
		  if (I1.m_PlusSign && !I2.m_PlusSign ) 
			return !Less;
		  if (I1.m_PlusSign && I2.m_PlusSign ) 
		  {
			if (I1.Length10 > I2.Length10) 
			  return !Less;
			if (I1.Length10 < I2.Length10) 
			  return Less;
			if (I1.CompareEqualLengthString(I2.m_Number) >= 0) 
			  return !Less;
			return Less;
		  }
		  if (I1.Length10 > I2.Length10)
			return Less;
		  if (I1.Length10 < I2.Length10)
            return !Less;
		  if (I1.CompareEqualLengthString(I2.m_Number) >= 0)
            return Less;
		  
		  return !Less;
		}

	    public static bool operator <=(Integer I1, Integer I2)
		{
			return LessOrGreaterAndEqualOperator(I1, I2, true);
		}

	    public static bool operator >=(Integer I1, Integer I2)
		{
			return LessOrGreaterAndEqualOperator(I1, I2, false);
		}
	    
	    public static bool operator < (Integer I1, Integer I2)
		{
			// Each strict operator negates the opposite non-strict test, e.g. a < b is computed as
			// not (a >= b).
			return !(I1 >= I2);
		}

	    public static bool operator > (Integer I1, Integer I2)
		{
			return !(I1 <= I2);
		}
		
		// ARITHMETICAL OPERATORS

		public static Integer operator +(Integer I1, Integer I2) 
		{
            // With mixed signs, the smaller magnitude is subtracted from the larger and the result
            // takes the larger one's sign. E.g. 3 + -5: 3 >= 5 is false, so 5 - 3 = 2 is made
            // negative, giving -2.
            Integer tmp = new Integer();
			if(!I1.m_PlusSign && !I2.m_PlusSign)
			{
				tmp.Add2Strings(I1, I2);
				tmp.m_PlusSign = false;
			}
			else if(I1.m_PlusSign && !I2.m_PlusSign)
			{
				if(I1 >= Integer.Abs(I2))
				{
					tmp.Sub2Strings(I1, I2);
				}
				else
				{
					tmp.Sub2Strings(I2, I1);
					tmp.m_PlusSign = false;
				}
			}
			else if(!I1.m_PlusSign && I2.m_PlusSign)
			{
				if(I2 >= Integer.Abs(I1))
				{
					tmp.Sub2Strings(I2, I1);
				}
				else
				{
					tmp.Sub2Strings(I1, I2);
					tmp.m_PlusSign = false;
				}
			}		
			else
			{
				tmp.Add2Strings(I1, I2);
			}
			return tmp;
		}
		
	    public Integer Abs()
		{
			return Abs(this);
		}

		public static Integer Abs(Integer Integer)
		{
			Integer tmp = new Integer(Integer);
			tmp.m_PlusSign = true;
			return tmp;
		}

		private void Add2Strings(Integer I1, Integer I2)
		{
			// One extra digit of room holds a final carry. E.g. 95 + 7, stored as '59' and '7':
			// 5+7 gives 2 carry 1, 9+1 gives 0 carry 1, then the carry is appended, making '201',
			// which is 102.
			int maxLength10 = System.Math.Max(I1.Length10, I2.Length10) + 1;
			StringBuilder tempString = new StringBuilder(maxLength10, maxLength10);
			int n = 0;
			for(int i = 0; i < I1.Length10 || i < I2.Length10; i++)
			{            
				int t = n;
				if(i < I1.Length10)
				{
					t += I1.m_Number[i] - '0';
				}
				if(i < I2.Length10)
				{
					t += I2.m_Number[i] - '0';
				}
				tempString.Append((char)((t % 10) + '0'));
				n = t / 10;
			}
			if(n != 0)
			{
				tempString.Append((char)(n + '0'));
			}
			m_Number = tempString.ToString();
		}

		private void Sub2Strings(Integer I1, Integer I2)
		{
			// Subtracts magnitudes with borrow and ignores signs; |I1| must be at least |I2|. E.g.
			// 100 - 1, stored as '001' and '1', yields '990', which trims to '99'.
			int maxLength10 = System.Math.Max(I1.Length10, I2.Length10);
			StringBuilder tempString = new StringBuilder(maxLength10, maxLength10);			
			
			bool tookOne = false;
			
			for(int i = 0; i < I1.Length10; i++)
			{
				int b = (I1.m_Number[i] - '0');
				if (i < I2.Length10)
				{
					b -= I2.m_Number[i] - '0';
				}
				if (tookOne)
				{
					b--;
				}
				
				if (b < 0)
				{
					b += 10;
					tookOne  = true;
				}
				else
				{
					tookOne = false;
				}

				tempString.Append((char)(b + '0'));
			}
			m_Number = tempString.ToString();
			CutTrailingZeros();
		}
		
		private void CutTrailingZeros()
		{
			int cutPosition = 0;
			// Removes zeros from the high-order end but never the last digit, so an all-zero
			// result becomes '0'.
			for(int i = this.m_Number.Length - 1; i > 0; i--)
			{
				if(this.m_Number[i] != '0')
				{
					break;
				}
				cutPosition = i;
			}
			if(cutPosition > 0)
			{
				m_Number = this.m_Number.Substring(0, cutPosition);
			}
		}

	    public static Integer operator -(Integer I1, Integer I2)
		{
			Integer tmp = new Integer();
			if(!I1.m_PlusSign && !I2.m_PlusSign)  // -a - -b ==> b - a
			{
				if(I2<= I1)
				{
					tmp.Sub2Strings(I2, I1);
				}
				else
				{
					tmp.Sub2Strings(I1, I2);
					tmp.m_PlusSign = false;
				}
			}
			else if(I1.m_PlusSign && !I2.m_PlusSign) // a - -b ==> a + b
			{
				tmp.Add2Strings(I1, I2);
			}
			else if(!I1.m_PlusSign && I2.m_PlusSign) // - a - b ==> -(a + b)
			{
				tmp.Add2Strings(I1, I2);
				tmp.m_PlusSign = false;
			}
			else
			{
				// With both operands positive, the larger one is the minuend, and the sign is set
				// negative when I2 is larger.
				if(I1 >= I2)
				{
					tmp.Sub2Strings(I1, I2);
				}
				else
				{
					tmp.Sub2Strings(I2, I1);
					tmp.m_PlusSign = false;
				}
			}
			return tmp;
		}
		
		public static Integer operator *(Integer I1, Integer I2)
		{
			// The zero shortcut also keeps the product from becoming a negative zero when the
			// signs differ.
			if(I1.Equals(0) || I2.Equals(0))
			{
				return 0;
			}

			StringBuilder tempString = new StringBuilder(I1.Length10 + I2.Length10 + 1);

			Integer result = new Integer();
			int I;
			int MaxII2 = I2.Length10;
			int MaxJ1 = I1.Length10;
			int n, t, j;
			Integer tmp;
			for (I = 0; I < MaxII2; I++)
			{
				n = 0;
				tempString.Length = 0;
				tempString.Append('0', I);
				for (j = 0; j < MaxJ1; j++)
				{
					t = (I1.m_Number[j] - '0') * (I2.m_Number[I] - '0') + n;
					tempString.Append((char)((t % 10) + '0'));
					n = t / 10;
				}
				if(n != 0)
				{
					tempString.Append((char)(n + '0'));
				}
				tmp = new Integer();
				tmp.m_Number = tempString.ToString();
				result = result + tmp;
			}
			// All partials are positive, so the sign is set once at the end.
			result.m_PlusSign = I1.m_PlusSign == I2.m_PlusSign;
			return result;
		}
		
		protected internal static void ThrowDivideByZeroException()
		{
		    throw new DivideByZeroException(Resources.StringManager.Instance[Resources.StringName.DivisionByZero]);
		}

	    public static Integer operator /(Integer I1, Integer I2)
		{
			if (I2.Equals(0))
			{
				ThrowDivideByZeroException();
			}

			// The quotient is worked out on magnitudes and then signed, so it is truncated toward
			// zero, e.g. -7 / 2 gives -3.
			Integer Result = new Integer();
			Integer I1Abs  = Integer.Abs(I1);
			Integer I2Abs  = Integer.Abs(I2);
			if(I1Abs < I2Abs) // quick exit: I1/I2= 0.000...number
			{
				return Result;
			}
			Integer MM = new Integer();

			// Long division: MM is the running remainder, fed one digit at a time from the most
			// significant end, and each pass appends one quotient digit.
			for (int i = I1Abs.Length10 - 1; i >= 0; i--)
			{
				MM = MM * 10 + (I1Abs.m_Number[i] - '0');   // Read next number of I1
				if (I2Abs > MM)
				{
					Result *= 10;       // next digit of the result is 0
					continue;
				}

				int k = 0;
				// Subtracting until MM goes negative counts one step too many, hence the add-back
				// and k - 1. E.g. 47 / 5: the first digit gives 0, then MM = 47 is reduced ten
				// times to -3, restored to 2, and the digit 9 is appended.
				while (MM >= 0)			// repeat max X * I2Abs <= MM
				{
					MM -= I2Abs;
					k++;
				}
				MM += I2Abs;			// fix the last substitute
				Result = Result * 10 + (k - 1);
			}
			// Sign follows the operands; a zero quotient has returned above, so no negative zero.
			Result.m_PlusSign = (I1.m_PlusSign == I2.m_PlusSign);
			return Result;
		}

		public object Clone()
		{
			return new Integer(this);
		}

		public override string ToString()
		{
			string sign = (this.m_PlusSign == true)? "": "-";
			// Digits are reversed back to most significant first for display.
			return sign + Integer.StringReverse(this.m_Number);
		}
		
		public override int GetHashCode()
		{
			// Only the digits are hashed, so x and -x share a hash; this agrees with Equals, which
			// also requires equal digits.
			return this.m_Number.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Integer);
		}
		
		public static string GetParsedIntegerAsString(string originalText)
		{
		    StringBuilder originalIntegerText = new StringBuilder();
			bool hasDigit = false;
			bool hasMinusSign = false;
			
			// Keeps every digit and at most one minus sign, which is accepted only before the
			// first digit; all other characters are dropped. E.g. 'a-1-2b3' gives '-123' and '--5'
			// gives '-5'.
			for(int i = 0; i < originalText.Length; i++)
			{
				char character = originalText[i];
			    if (char.IsDigit(character))
			    {
			        hasDigit = true;
			        originalIntegerText.Append(character);
			    }
			    else if(character == '-' && hasMinusSign == false && hasDigit == false)
				{
					// handle the unary minus character
					hasMinusSign = true;
					originalIntegerText.Append(character);					
				}
			}
			
			// If nothing was kept, or only a lone minus, there is no number and null is returned.
			if(originalIntegerText.Length == 0 || (originalIntegerText.Length == 1 && hasMinusSign != false))
			{
				return null;
			}
			else
			{
				return originalIntegerText.ToString();
			}			
		}
		
		public static Integer GetParsedInteger(string originalText)
		{
			string text = GetParsedIntegerAsString(originalText);
			if(text != null)
			{
				// The constructor trims high-order zeros, e.g. '-007' becomes -7.
				return new Integer(text);
			}
			
			return null;
		}
	}
}
