namespace com.tormera.modules.impl.nlayout.alg.legacy{
using System;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using com.tormera.modules.impl.nlayout.alg.legacy;

/// <summary>This facility is used by the IncrementalLayouter to provide a trace for all actions done:
	/// the output streams to a text file.
	/// </summary>
public class Reporter
{
	private java.io.DataOutputStream stream;
	
	public Reporter()
	{
		this.stream = null;
	}
	
	/// <summary>Creates a new file stream to store the information about changes
	/// </summary>
	/// <param name="fileName">file to store the output
	/// </param>
	public virtual bool open(System.String fileName)
	{
		try
		{
			// Any existing stream is replaced without being closed first.
			stream = new java.io.DataOutputStream(new java.io.BufferedOutputStream(new java.io.FileOutputStream(fileName), 128));
			return (true);
		}
		catch (java.io.IOException)
		{
			// After any I/O failure the stream is dropped, and every later call becomes a no-op.
			stream = null;
			return (false);
		}
	}

	/// <summary>Flushes and closes output stream </summary>
	public virtual void close()
	{
		try
		{
			if (stream != null)
			{
				stream.flush();
				stream.close();
			}
			stream = null;
		}
		catch (java.io.IOException)
		{
			stream = null;
		}
	}
	
	/// <summary>Invokes standart flush of the output stream </summary>
	public virtual void flush()
	{
		try
		{
			if (stream != null)
				stream.flush();
		}
		catch (java.io.IOException)
		{
			stream = null;
		}
	}
	
	/// <summary>Prints detailed information about the <code>Injection</code> instance </summary>
	public virtual void outputInjection(Injection inj)
	{
		outputString("offset = " + inj.offset);
		outputString("bary1 = " + inj.bary1 + " bary2 = " + inj.bary2);
		outputString("bestOffset = " + inj.bestOffset);
		if (inj.attractorFlag)
		{
			outputString("attractorOffset = " + inj.attractorOffset);
		}
		outputString("minBound = " + inj.minBound + " maxBound = " + inj.maxBound);
		outputString("leftIconSpace = " + inj.leftIconSpace + " rightIconSpace = " + inj.rightIconSpace);
	}
	
	/// <summary>Prints detailed information about the <code>Icon</code> instance </summary>
	public virtual void outputIcon(Icon icon)
	{
		// These casts require every Icon passed here to also be a GRectangle.
		outputString("x = " + ((GRectangle) icon).getX() + ", y = " + ((GRectangle) icon).getY());
		outputString("w = " + ((GRectangle) icon).getWidth() + ", h = " + ((GRectangle) icon).getHeight());
		if (icon.isDirected())
		{
			outputString("Is directed.");
		}
		outputString("sin = " + ((GRectangle) icon).getSin() + ", cos = " + ((GRectangle) icon).getCos());
	}
	
	/// <summary>Prints string-by-string </summary>
	public virtual void outputString(System.String s)
	{
		if (stream == null)
			return ;
		try
		{
			// writeBytes writes only the low byte of each char, so non-ASCII text is altered.
			// Every line is flushed.
			stream.writeBytes(s + "\n");
			stream.flush();
		}
		catch (java.io.IOException)
		{
			stream = null;
		}
	}
	
	/// <summary>Prints section-by-section </summary>
	public virtual void outputString_(System.String s)
	{
		if (stream == null)
			return ;
		try
		{
			// Unlike outputString, this adds no newline and does not flush.
			stream.writeBytes(s);
		}
		catch (java.io.IOException)
		{
			stream = null;
		}
	}
}
} // end of namespace com.tormera.modules.impl.nlayout.alg.legacy
