using System;
using System.Collections;
using System.Globalization;
using System.Threading;
using System.IO;
using Elrevia.Together.OpenAPI3.Config;

namespace Elrevia.Together.DesignPatterns.Core.Registry.IO
{
	public class ExtendedProperties : Hashtable
	{
		/// <summary>
		/// Maps entity names to character codes; it is built on the first lookupEntity call and
		/// shared by all instances.
		/// </summary>
		private static Hashtable entities;

		/// <summary>
		/// Base file name without extension; the constructor only stores it and does no file
		/// access.
		/// </summary>
		private string m_Filename;
		/// <summary>
		/// Set before loading starts, so a failed or empty load is never retried.
		/// </summary>
		private bool fInitialized=false;

		public ExtendedProperties( string sFileName )
		{
			m_Filename = sFileName;
		}

		private string getPropertiesFilename()
		{
			CultureInfo UICulture = Thread.CurrentThread.CurrentCulture;
			string UILanguge = UICulture.TwoLetterISOLanguageName;
			// For base name "strings" and a current culture whose two-letter code is "de", the
			// candidates are "strings.de.properties" and then "strings.properties"; null means
			// neither file exists.
			string fn = m_Filename + ".properties";
			string fnLang = m_Filename + "." + UILanguge + ".properties" ;
			if( File.Exists(fnLang) )
			{
				return fnLang;
			}
			
			if(File.Exists(fn))
			{
				return fn;
			}
			
			return null;
		}
		
		public override bool ContainsValue(object value)
		{
			if ( !fInitialized )
			{
				Initialize();
			}
			
			return base.ContainsValue(value);
		}
		
		public override bool Contains(object key)
		{
			if ( !fInitialized )
			{
				Initialize();
			}
			
			return base.Contains(key);
		}
		
		public override bool ContainsKey(object key)
		{
			if ( !fInitialized )
			{
				Initialize();
			}
			
			return base.ContainsKey(key);
		}
		
		public override object this[object key]
		{
			get
			{
				if ( !fInitialized )
				{
					Initialize();
				}
				
				return base[key];
			}
			set
			{
				// The setter does not load the file, so a key stored before the first read is
				// replaced if the file defines the same key.
				base[key] = value;
			}
		}

		private bool Initialize()
		{
			fInitialized = true;
			try 
			{
				string fn = getPropertiesFilename();
				if(fn == null)
				{
					return false;
				}
				
				//read properties file (real all incl. orignal)
				StreamReader reader = new StreamReader( fn );
				string l = null;
				while( (l = reader.ReadLine()) != null)
				{
					// Lines without '=' or starting with it are skipped; "a = b=c" gives key "a"
					// and value "b=c", and a repeated key keeps the later value.
					int k = l.IndexOf("=");
					if(k > 0)
					{
						string key = l.Substring(0,k).Trim();
						string propValue = l.Substring(k+1).Trim();

						// With a trailing backslash, "one \" followed by the line "two" becomes
						// "one two": the backslash is dropped and each added line is trimmed only
						// at its end. End of file stops the join.
						if(propValue.EndsWith("\\"))
						{
							do 
							{
								l = reader.ReadLine();
								if(l == null)
								{
									break;
								}

								//"\" at end of String means continue to readline..
								propValue = propValue.Substring(0, propValue.Length-1) + l.TrimEnd();
							}
							while(propValue.EndsWith("\\"));
						}
						
						propValue = convertEncoded(propValue);

						
						base[key] = propValue;
					}
				}
				// Close
				reader.Close();
			}
			catch (Exception )
			{
				//ignore exception!
				return false;
			}
			
			return true;
		}
		
		private string convertEncoded(string theString)
		{
			char aChar;
			char[] in_chars = theString.ToCharArray();
			System.Text.StringBuilder outBuffer = new System.Text.StringBuilder();
			
			for(int i = 0; i < in_chars.Length;)
			{
				aChar = in_chars[i++];
				if (aChar == '\\' && i + 4 < in_chars.Length) 
				{
					// This is an encoded form? Try to decode
					char tmpch1 = in_chars[i];
					char tmpch2 = in_chars[i + 1];
					char tmpch3 = in_chars[i + 2];
					char tmpch4 = in_chars[i + 3];
					char ch5 = in_chars[i + 4];

					if ('u'.Equals(tmpch1) && isHexaDecimialCharacter(tmpch2) && 
						isHexaDecimialCharacter(tmpch3) && isHexaDecimialCharacter(tmpch4) &&
						isHexaDecimialCharacter(ch5))
					{
						String tmp = theString.Substring(i+1, 4);
						int c = int.Parse(tmp, NumberStyles.HexNumber);
						outBuffer.Append((char) c);
						i += 5;
						continue;
					}
				}
				
				// The ';' is searched only within the five characters after '&', which limits
				// entity names to four characters; "&lt;" becomes '<', while an unknown name or a
				// missing ';' keeps the '&' as an ordinary character.
				if( '&'.Equals(aChar))
				{
					int end = 0;
					
					// only in next 5 characters we can search the ;
					for( int j = i ; j < in_chars.Length && j - i < 5; j++)
					{
						if( ';'.Equals(in_chars[j]))
						{
							end = j;
							break;
						}
					}
					
					if( end > 0 )
					{
						String entity = theString.Substring(i, end - i);

						int value = lookupEntity(entity);
						if( value >= 0 )
						{
							outBuffer.Append((char)value);
							i = end + 1;
							continue;
						}
					}
				}
				
				outBuffer.Append(aChar);
			}
			
			return outBuffer.ToString();
		}
		
		private bool isHexaDecimialCharacter(char c)
		{
			// Accepts characters for which char.IsDigit is true and lowercase a to f.
			return char.IsDigit(c) ||
				'a'.Equals(c) ||
				'b'.Equals(c) ||
				'c'.Equals(c) ||
				'd'.Equals(c) ||
				'e'.Equals(c) ||
				'f'.Equals(c);
		}
		
		// Entity lookup, numeric entities and some XML entities
		private int lookupEntity( string entity ) 
		{
			if( entities == null ) 
			{
				entities = new Hashtable();
				entities["#x0"] = 0;
				entities["#x1"] = 1;
				entities["#x2"] = 2;
				entities["#x3"] = 3;
				entities["#x4"] = 4;
				entities["#x5"] = 5;
				entities["#x6"] = 6;
				entities["#x7"] = 7;
				entities["#x8"] = 8;
				entities["#xA"] = 10;
				entities["#xB"] = 11;
				entities["#xC"] = 12;
				entities["#xD"] = 13;
				entities["#xE"] = 14;
				entities["#xF"] = 15;
				entities["#x11"] = 17;
				entities["#x12"] = 18;
				entities["#x13"] = 19;
				entities["#x14"] = 20;
				entities["#x15"] = 21;
				entities["#x16"] = 22;
				entities["#x17"] = 23;
				entities["#x18"] = 24;
				entities["#x19"] = 25;
				entities["#x1A"] = 26;
				entities["#x1B"] = 27;
				entities["#x1C"] = 28;
				entities["#x1D"] = 29;
				entities["#x1E"] = 30;
				entities["#x1F"] = 31;
				// XML entities
				entities["lt"] = 60;
				entities["gt"] = 62;
				entities["quot"] = 34;
				entities["amp"] = 38;
			}
			// The lookup is case-sensitive and returns -1 for unknown names, which convertEncoded
			// treats as no entity.
			return entities.ContainsKey( entity ) ? (int)entities[entity] : -1;
		}
	}
}
