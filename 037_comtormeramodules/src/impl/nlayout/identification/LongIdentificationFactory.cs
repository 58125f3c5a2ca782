/*
 * Creates LongIdGenerator instances. The three overloads pass no start, one start id, or separate
 * white and gray start ids straight to the matching constructor.
 */
namespace com.tormera.modules.impl.nlayout.identification {

public class LongIdentificationFactory : com.tormera.modules.nlayout.identification.IdentificationFactory
{
	public LongIdentificationFactory()
	{
	}

	public virtual com.tormera.modules.nlayout.identification.IdGenerator createIdGenerator()
	{
		return new LongIdGenerator();
	}

	public virtual com.tormera.modules.nlayout.identification.IdGenerator createIdGenerator(com.tormera.modules.nlayout.identification.GraphElementId startId)
	{
		// startId must be a LongId, because the generator casts its copies to LongId.
		return new LongIdGenerator(startId);
	}

	public virtual com.tormera.modules.nlayout.identification.IdGenerator createIdGenerator(com.tormera.modules.nlayout.identification.GraphElementId startWhiteId, com.tormera.modules.nlayout.identification.GraphElementId startGrayId)
	{
		return new LongIdGenerator(startWhiteId, startGrayId);
	}
} // LongIdentificationFactory
}
