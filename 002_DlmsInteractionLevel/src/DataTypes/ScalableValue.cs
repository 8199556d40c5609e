/*
 * Holds a fixed-point number as an integer mantissa times ten to the power Scaler, together with a
 * unit and an extra scaler. DoubleValue, Update(double) and the ToString overloads use FullScaler,
 * the sum of both scalers, while WholePart, FractionalPart and the +, * and / operators read
 * Scaler alone. The operators never change their operands; each one builds a new instance. The +
 * and * results take their unit and extra scaler from the left operand, and the / result has no
 * extra scaler. ToString writes the value with a comma as the decimal separator.
 */
using System;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.Extensions;

namespace Dlms.InteractionLevel.DataTypes
{
    public class ScalableValue
    {
        /// <summary>
        /// Mantissa: the stored value is IntegerValue × 10^FullScaler.
        /// </summary>
        public long IntegerValue { get; set; }

        public int Scaler { get; set; }

        public DlmsUnit Unit { get; set; }

        public AdditionalScaler AdditionalScaler { get; set; }

        /// <summary>
        /// The numeric value of the AdditionalScaler enum is added as a further power-of-ten
        /// exponent.
        /// </summary>
        public int FullScaler
        { get { return this.Scaler + (int)this.AdditionalScaler; } }

        public override string ToString()
        {
            // The default rendering always has three digits after the comma.
            return this.ToString(3);
        }

        /// <summary>
        /// Integer part; for IntegerValue 12345 and Scaler -2 the divisor is 100, giving 123, and
        /// for 5 with Scaler 2 it is 500. AdditionalScaler-free.
        /// </summary>
        public long WholePart
        {
            get
            {
                if (this.Scaler > 0)
                    return this.IntegerValue * (long)Math.Pow(10, this.Scaler);
                long denominator = (long)Math.Pow(10, -this.Scaler);
                return this.IntegerValue / denominator;
            }
        }

        /// <summary>
        /// Remainder under the same divisor: 12345 with Scaler -2 gives 45. The sign follows
        /// IntegerValue, so -12345 gives -45. A positive scaler leaves no fraction.
        /// </summary>
        public long FractionalPart
        {
            get
            {
                if (this.Scaler > 0)
                    return 0;
                long denominator = (long)Math.Pow(10, -this.Scaler);
                return this.IntegerValue % denominator;
            }
        }

        /// <summary>
        /// Сложение
        /// </summary>
        public static ScalableValue operator +(ScalableValue a, ScalableValue b)
        {
            // подбор минимального скейлера
            var scaler = Math.Min(a.Scaler, b.Scaler);
            var scaleStep = -scaler;
            // Both mantissas are brought to the smaller scaler: 15 at -1 plus 25 at -2 gives
            // scaleStep 2, so aValue is 150 and bValue is 25, and the sum is 175 at scaler -2,
            // that is 1.75.
            var aValue = a.IntegerValue * (int)Math.Pow(10, a.Scaler + scaleStep);
            var bValue = b.IntegerValue * (int)Math.Pow(10, b.Scaler + scaleStep);

            return new ScalableValue(aValue + bValue,
                                     new DlmsRegisterScalerUnitStructure(scaler, a.Unit),
                                     a.AdditionalScaler);
        }

        /// <summary>
        /// Деление
        /// </summary>
        public static ScalableValue operator /(ScalableValue x, ScalableValue y)
        {
            // A zero divisor does not throw; the result is zero at the dividend's scaler.
            if (y.IntegerValue == 0)
            {
                return new ScalableValue(0, new DlmsRegisterScalerUnitStructure(x.Scaler, x.Unit), AdditionalScaler.None);
            }

            // The quotient keeps six decimal places; 1.5 / 0.5 gives 3000000 at scaler -6. The long
            // cast keeps the stored result within the IntegerValue range.
            return new ScalableValue((long)((x.DoubleValue / y.DoubleValue) * 1000000), 
                                     new DlmsRegisterScalerUnitStructure(-6, x.Unit),
                                     AdditionalScaler.None);
        }

        /// <summary>
        /// Умножение
        /// </summary>
        public static ScalableValue operator *(ScalableValue a, ScalableValue b)
        {
            // The operand with the larger scaler is rescaled down to the other one before
            // multiplying: 15 at -1 times 25 at -2 turns a into 150 at -2, and the product 3750 at
            // -4 is 0.375.
            if (a.Scaler > b.Scaler)
            {
                var sc = a.Scaler;
                var value = a.IntegerValue;
                while (sc != b.Scaler)
                {
                    sc--;
                    value *= 10;
                }
                a = new ScalableValue(value, new DlmsRegisterScalerUnitStructure(sc, a.Unit), a.AdditionalScaler);
            }
            else if (b.Scaler > a.Scaler)
            {
                var sc = b.Scaler;
                var value = b.IntegerValue;

                while (sc != a.Scaler)
                {
                    sc--;
                    value *= 10;
                }
                b = new ScalableValue(value, new DlmsRegisterScalerUnitStructure(sc, b.Unit), b.AdditionalScaler);

            }
            return new ScalableValue(a.IntegerValue * b.IntegerValue,
                                     new DlmsRegisterScalerUnitStructure(a.Scaler + b.Scaler, a.Unit),
                                     a.AdditionalScaler);
        }

        public ScalableValue()
        {

        }

        /// <summary>
        /// Joins the integer and fractional digits as text; afterPoint is padded with leading zeros
        /// to accuracy digits, so 12 and 5 give 1205 for accuracy 2, read with Scaler -accuracy.
        /// </summary>
        public ScalableValue(long integer, byte afterPoint, int accuracy, DlmsUnit unit,
            AdditionalScaler additionalScaler = AdditionalScaler.None)
        {
            this.IntegerValue = long.Parse(integer.ToString() + afterPoint.ToString().PadLeft(accuracy, '0'));
            this.Scaler = -accuracy;
            this.Unit = unit;
            this.AdditionalScaler = additionalScaler;
        }

        /// <summary>
        /// Takes Scaler and Unit from the DLMS scaler-unit structure; the extra scaler is passed
        /// separately.
        /// </summary>
        public ScalableValue(long integerValue, DlmsRegisterScalerUnitStructure scalerUnit, 
            AdditionalScaler additionalScaler = AdditionalScaler.None)
        {
            this.IntegerValue = integerValue;
            this.Scaler = scalerUnit.Scaler;
            this.Unit = scalerUnit.Unit;
            this.AdditionalScaler = additionalScaler;
        }

        public ScalableValue(double value, int accuracy, DlmsUnit unit, AdditionalScaler additionalScaler = AdditionalScaler.None)
        {
            // The value is truncated toward zero: 1.239 with accuracy 2 becomes 123 at scaler -2.
            this.IntegerValue = (long)(value * Math.Pow(10, accuracy));
            this.Scaler = -accuracy;
            this.Unit = unit;
            this.AdditionalScaler = additionalScaler;
        }

        /// <summary>
        /// Copies all four fields into this instance, so anything holding a reference to it sees
        /// the new value.
        /// </summary>
        public void Update(ScalableValue scalableValue)
        {
            this.IntegerValue = scalableValue.IntegerValue;
            this.Scaler = scalableValue.Scaler;
            this.Unit = scalableValue.Unit;
            this.AdditionalScaler = scalableValue.AdditionalScaler;
        }

        public double DoubleValue
        {
            get
            {
                return (double)this.IntegerValue * Math.Pow(10, this.FullScaler);
            }
        }

        public void Update(double value)
        {
            // Only the mantissa is recomputed, under the current FullScaler, and it is truncated:
            // at FullScaler -2, the value 1.239 stores 123.
            this.IntegerValue = (long)Math.Truncate(value / Math.Pow(10, this.FullScaler));
        }

        /// <summary>
        /// The text comes from an extension on the unit that also receives the extra scaler.
        /// </summary>
        public string GetUnitDescription() => this.Unit.GetScalerDescription(this.AdditionalScaler);

        public string ToString(int accuracy)
        {
            // A positive scaler appends zeros to the digits, then the fractional digits are all
            // zeros: 12 at FullScaler 2 with accuracy 3 gives "1200,000".
            if (this.FullScaler > 0)
            {
                var result = new System.Text.StringBuilder(this.IntegerValue.ToString());
                result.Append('0', System.Convert.ToInt32(this.FullScaler));
                result.Append(',');
                result.Append('0', System.Convert.ToInt32(accuracy)); // плюс требуемая точность
                return result.ToString();
            }
            else if (this.FullScaler < 0)
            {                
                var eFullScaler = Math.Abs(this.FullScaler);              
                string beforePoint;
                string afterPoint;
                // The digits are split without the sign, and the minus is added back at the end,
                // so -12345 at -2 gives "-123,450" for accuracy 3.
                var t = Math.Abs(this.IntegerValue).ToString();
                if (eFullScaler < t.Length)
                {
                    beforePoint = t.Substring(0, t.Length - System.Convert.ToInt32(eFullScaler));
                    afterPoint = t.Substring(t.Length - System.Convert.ToInt32(eFullScaler), System.Convert.ToInt32(eFullScaler));
                }
                else
                {
                    // When the mantissa has no more digits than the scale, it is zero-padded on
                    // the left: 5 at -3 gives "0" and "005".
                    beforePoint = "0";
                    afterPoint = new string('0', System.Convert.ToInt32(eFullScaler) - t.Length) + t;
                }

                // обрезка/добавление нулей
                if (afterPoint.Length >= accuracy)
                {
                    // Extra digits are cut off, not rounded: 12345 at -3 with accuracy 2 gives
                    // "12,34".
                    afterPoint = afterPoint.Substring(0, System.Convert.ToInt32(accuracy));
                }
                else
                {
                    afterPoint += new string('0', System.Convert.ToInt32(accuracy) - afterPoint.Length);
                }

                return (this.IntegerValue < 0 ? "-" : "") + beforePoint + "," + afterPoint;
            }
            else
            {
                return IntegerValue.ToString();
            }
        }
    }
}
