/*
 * Expands delimited tokens in a string from a key-to-text table. setKey fills the table, and
 * replaceString cuts each token out of the source, looks it up through getString and swaps it in.
 * A key that is not in the table expands to an empty string.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceCommentaryReplace
{
	private Dictionary<string, string>	table;

	 public RaceCommentaryReplace()
	 {
		 table = new Dictionary<string, string>();
	 }

	public string getString(string key,bool worningFlag=true)
	{
		if( table.ContainsKey( key ) )
		{
			return table[key];
		}
		if( worningFlag )
		{
			UtilityFunction.errorLog("[WORNING] RaceCommentary ReplaceTable getString -> "+key);
		}
		return string.Empty;
	}
	
	public void setKey( string key , string value )
	{
		if( string.IsNullOrEmpty( key ) || string.IsNullOrEmpty( value ) )
		{
			Debug.Log("[Debug]RaceCommnetaryReplace::setKey key: "+key+", value: "+value);
		}
		if( table.ContainsKey( key ) )
		{
			table[key] = value;
		} else {
			table.Add( key , value );
		}
	}

	public string replaceString( string source )
	{
		string	fullString	= source;
		if( string.IsNullOrEmpty(fullString) )
		{
			Debug.Log("replaceString source: "+fullString);
		}
		bool	f	= true;
		// After the 101st replacement num reaches -1, which stops the loop even if tokens remain
		// and triggers the overrun log below.
		int		num	= 100;
		while( f == true && 0 <= num )
		{
			// With the string table's text absent the delimiters are empty and there is nothing to replace.
			if( Localiz.str[615] != string.Empty && source.Contains( Localiz.str[615] ) == true )
			{
				int		start	= source.IndexOf( Localiz.str[616] );
				int		end		= source.IndexOf( Localiz.str[617] );

				// A length of end - start + 1 spans start through end inclusive, so the key keeps
				// both delimiters; for example, start 4 and end 9 give six characters.
				string	nanka	= source.Substring( start , ( end - start + 1 ) );
				string	hogeka	= getString( nanka );

				source	= source.Replace( nanka , hogeka );
				--num;
			} else {
				f	= false;
			}
		}
		if( num < 0 )
		{
			UtilityFunction.errorLog("RaceCommentaryReplace ReplaceString safety over");
		}
		if( string.IsNullOrEmpty(source ) )
		{
			Debug.Log("replaceString return: "+source );
		}
		return( source );
	}
}
