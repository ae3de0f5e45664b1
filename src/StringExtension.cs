/*
 * String helpers: replacing every nth occurrence of a separator, spacing out capital letters,
 * inserting a character every n characters counted from either end, and reversing a string.
 * AddCharEveryNthChar relies on Invert to count groups from the right.
 */
using System;
using System.Text;

public static class StringExtension {
	/// <summary>
	/// Splits on toLook and rejoins, writing toReplace at every separator whose 1-based position is
	/// a multiple of nthOccurance. Example: "a-b-c-d" with "-", "+" and 2 gives "a-b+c-d". An
	/// nthOccurance of 0 throws DivideByZeroException once any separator is reached.
	/// </summary>
	public static string Replace(this string thisString, string toLook, string toReplace, int nthOccurance) {
		string[] splitted = thisString.Split(new string[] { toLook }, StringSplitOptions.None);
		string newString = string.Empty;
		for (int i = 1; i <= splitted.Length; i++) {
			newString += splitted[i - 1];
			if (i < splitted.Length) newString += (i % nthOccurance == 0) ? toReplace : toLook.ToString();
		}
		return newString;
	}
	/// <summary>
	/// Char form with the same joining rule; kept separators are written back as toLook.ToString().
	/// </summary>
	public static string Replace(this string thisString, char toLook, string toReplace, int nthOccurance) {
		string[] splitted = thisString.Split(new char[] { toLook });
		string newString = string.Empty;
		for (int i = 1; i <= splitted.Length; i++) {
			newString += splitted[i - 1];
			if (i < splitted.Length) newString += (i % nthOccurance == 0) ? toReplace : toLook.ToString();
		}
		return newString;
	}
	/// <summary>
	/// Puts a space before every uppercase letter, the first one included, so "MaxHealth" becomes "
	/// Max Health" and "HP" becomes " H P"; ignoreFirstSpace removes only that leading space.
	/// </summary>
	public static string FromCamelCaseToSeparated(this string thisString, bool ignoreFirstSpace = false) {
		StringBuilder newText = new StringBuilder();
		foreach (Char character in thisString) {
			if (Char.IsUpper(character)) {
				newText.Append(" ");
			}
			newText.Append(character);
		}
		if (ignoreFirstSpace && newText.Length > 0 && newText[0] == ' ') newText = newText.Remove(0, 1);
		return newText.ToString();
	}
	/// <summary>
	/// An nthOccurance of zero or less returns a fixed error text instead of throwing.
	/// </summary>
	public static string AddCharEveryNthChar(this string thisString, char toAdd, int nthOccurance, bool invertedOccurance = false) {
		if (nthOccurance <= 0) {
			return "I Am Error";
		}
		StringBuilder newText = new StringBuilder();
		int count = 0;
		// Inverted mode walks from the last character and counts groups from the end, then
		// reverses the whole result. Example: "1234567" with ',' and 3 builds "765,432,1" and
		// returns "1,234,567".
		int index = invertedOccurance ? thisString.Length - 1 : 0;
		while(invertedOccurance ? (index > -1) : (index < thisString.Length)) {
			newText.Append(thisString[index]);
			count++;
			if(count % nthOccurance == 0) {
				// Skips a separator after the final character, so "123456" with 3 gives "123,456"
				// rather than "123,456,".
				if(count != thisString.Length) {
					newText.Append(toAdd);
				}
			}
			index += invertedOccurance ? -1 : 1;
		}
		return invertedOccurance ? newText.ToString().Invert() : newText.ToString();
	}

	/// <summary>
	/// Builds the reverse by appending chars from last to first; an empty string returns empty.
	/// </summary>
	public static string Invert(this string thisString) {
		StringBuilder newString = new StringBuilder();
		for (int i = thisString.Length - 1; i > -1; i--) {
			newString.Append(thisString[i]);
		}
		return newString.ToString();
	}
}
