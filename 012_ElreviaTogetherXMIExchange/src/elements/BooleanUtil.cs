/*
 * Turns booleans into text in two ways. toPropertyValue goes through the model's property
 * converter and is used for setting model properties. toString gives literal true or false.
 */
using OI  = Elrevia.Together.OpenAPI3;

namespace  Elrevia.Together.XMIExchange.elements
{
    public class BooleanUtil
    {
        public static System.String toPropertyValue(System.Boolean value)
        {
            return Elrevia.Together.ModelBasics.BasicPerformers.PropConverter.getInstance().Bool2Str(value);
        }

        public static System.String toString(System.Boolean value)
        {
            return value?"true":"false";
        }
    }
}
