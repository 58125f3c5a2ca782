/*
 * Builds a registry key from the current local time and a random number, in the form
 * {year-month-day-hour-minute-second-millisecond-random}, with each field written without zero
 * padding.
 */
using System;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
  public class PatternUPIDGenerator
  {
    public const char UPID_BRACKET_LEFT = '{';
    public const char UPID_BRACKET_RIGHT = '}';
    public const char UPID_DELIMITER = '-';

    private static readonly Random s_objRandom = new Random();


    /// <summary>
    /// Generates a new registry key.
    /// </summary>
    /// <returns>The key.</returns>
    public static string Generate()
    {
      DateTime objDateTime = System.DateTime.Now;
      // Seconds since midnight bound the random part. At 14:05:09 the bound is 14*3600+5*60+9 =
      // 50709, so nRandom falls in 0 to 50708. At exactly midnight the bound is 0 and Next returns
      // 0.
      int nTimeSeconds = (objDateTime.Hour * 3600) + (objDateTime.Minute * 60) + objDateTime.Second;
      int nRandom;
      // Random is not thread-safe, so the shared instance is locked for the duration of the call.
      lock (s_objRandom)
      {
        nRandom = s_objRandom.Next(nTimeSeconds);
      }

      String sKey = "";

      sKey += UPID_BRACKET_LEFT;
      sKey += (objDateTime.Year).ToString() + UPID_DELIMITER; ;
      sKey += (objDateTime.Month).ToString() + UPID_DELIMITER;
      sKey += (objDateTime.Day).ToString() + UPID_DELIMITER;

      sKey += (objDateTime.Hour).ToString() + UPID_DELIMITER;
      sKey += (objDateTime.Minute).ToString() + UPID_DELIMITER;
      sKey += (objDateTime.Second).ToString() + UPID_DELIMITER;
      sKey += (objDateTime.Millisecond).ToString() + UPID_DELIMITER;
      
      sKey += (nRandom).ToString();

      sKey += UPID_BRACKET_RIGHT;

      return sKey;
    }
  }
}
