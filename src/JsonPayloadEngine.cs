namespace Keysight.AssetAdvisor.AssetDataWrapper
{
    /// <summary>
    /// Says whether a line ends with a comma. The caller chooses it, so the last element of each
    /// object or array must pass NO_COMMA.
    /// </summary>
    public enum JSON_LINE_LAST_SYMBOL
    {
        COMMA = 0,
        NO_COMMA = 1
    };
    // Note the class is declared as internal as not all variables used in this class are exported
    // All calls (static) to this class must be mandatory returning the exact exported symbols and not internal only symbols
    internal class JsonPayloadEngine
    {
        /// <summary>
        /// Appends one "key": "value" line, indented four spaces per layer; layer 3 gives 12
        /// spaces. The key is not escaped. A value of exactly "[" opens an array instead, so that
        /// text cannot be written as a string value.
        /// </summary>
        public void addOnePair(ref string outputStr, string key, string value, uint layer = 1, JSON_LINE_LAST_SYMBOL lastSymbol = JSON_LINE_LAST_SYMBOL.COMMA)
        {
            //Key name will always be with double quotes in JSON format
            string keyLine = "";
            for (uint i = 0; i < layer; i++)
            {
                keyLine = keyLine + "    ";
            }

            //For array groups, because of the special Json format, handle them differently
            if (value =="[")
                keyLine = keyLine + "\"" + key + "\": " + value;
            else
            {
                //Escape quotes, backslashes and control characters so that the value stays one JSON string
                string escapedValue = "";
                foreach (char c in value ?? "")
                    escapedValue = escapedValue + (c == '"' || c == '\\' ? "\\" + c : c < ' ' ? "\\u" + ((int)c).ToString("x4") : c.ToString());
                keyLine = keyLine + "\"" + key + "\": \"" + escapedValue + "\"";
            }

            if (lastSymbol == JSON_LINE_LAST_SYMBOL.NO_COMMA)
                keyLine = keyLine + "\n";
            else
                keyLine = keyLine + ",\n";
            
            outputStr = outputStr + keyLine;
        }
        /// <summary>
        /// Appends a raw line, such as a brace or bracket, using the same indent and comma rules.
        /// </summary>
        public void addOneLine(ref string outputStr, string line, uint layer = 1, JSON_LINE_LAST_SYMBOL lastSymbol = JSON_LINE_LAST_SYMBOL.COMMA)
        {
            string theLine = "";
            for (uint i = 0; i < layer; i++)
            {
                theLine = theLine + "    ";
            }
            theLine = theLine + line;
            if (lastSymbol == JSON_LINE_LAST_SYMBOL.NO_COMMA)
                theLine = theLine + "\n";
            else
                theLine = theLine + ",\n";
            
            outputStr = outputStr + theLine;
        }
    }
}
