/*
 * Hands out a single AlignVerticesUtil, created on the first getAlignVerticesUtil call and
 * returned on every later one.
 */
namespace com.tormera.modules.impl.nlayout
{
public class UtilManager
{
  private static AlignVerticesUtil alVerticesUtil = null;
  
  
  public static AlignVerticesUtil getAlignVerticesUtil( )
  { 
    if( alVerticesUtil == null )
       alVerticesUtil = new  AlignVerticesUtil();
    return alVerticesUtil;
  } 
  
  
}
}
