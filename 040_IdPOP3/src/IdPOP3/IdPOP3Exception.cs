/*
 * Class-factory objects for EIdPOP3Exception and its two subclasses, EIdDoesNotSupportAPOP and
 * EIdUnrecognizedReply. Each factory keeps a shared instance in Instance, names its exception type
 * through FInstanceTypeHandle and points FClassParent at the factory of its base class. Each
 * factory offers three Create overloads matching the exception constructors: no arguments, a
 * message, or a message with an inner exception. Both subclass factories derive from
 * EIdPOP3Exception_CFC, so that constructor runs first and its field values are then replaced.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IdException;

namespace IdPOP3
{
	public partial class EIdPOP3Exception : EIdException
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class EIdPOP3Exception_CFC : EIdException.EIdException_CFC
		{
			public EIdPOP3Exception_CFC() : base()
			{
				FInstanceTypeHandle = typeof(EIdPOP3Exception).TypeHandle;
				FClassParent = EIdException.EIdException_CFC.Instance;
			}
			
			static EIdPOP3Exception_CFC()
			{
				Instance = new EIdPOP3Exception_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(EIdPOP3Exception).TypeHandle);
			}
			
			/// <summary>
			/// The new exception is returned typed as object, so a caller must cast it to an
			/// exception type before it can be thrown.
			/// </summary>
			public override object Create(string AMsg)
			{
				return new IdPOP3.EIdPOP3Exception(AMsg);
			}
			
			public override object Create()
			{
				return new IdPOP3.EIdPOP3Exception();
			}
			
			public override object Create(string message, Exception innerException)
			{
				return new IdPOP3.EIdPOP3Exception(message, innerException);
			}
		}
	}
	
	public partial class EIdDoesNotSupportAPOP : EIdPOP3Exception
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class EIdDoesNotSupportAPOP_CFC : EIdPOP3Exception.EIdPOP3Exception_CFC
		{
			public EIdDoesNotSupportAPOP_CFC() : base()
			{
				FInstanceTypeHandle = typeof(EIdDoesNotSupportAPOP).TypeHandle;
				// Both subclass factories name EIdPOP3Exception_CFC.Instance as parent, so
				// following FClassParent from either one reaches the same factory.
				FClassParent = EIdPOP3Exception.EIdPOP3Exception_CFC.Instance;
			}
			
			static EIdDoesNotSupportAPOP_CFC()
			{
				Instance = new EIdDoesNotSupportAPOP_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(EIdDoesNotSupportAPOP).TypeHandle);
			}
			
			public override object Create(string AMsg)
			{
				return new IdPOP3.EIdDoesNotSupportAPOP(AMsg);
			}
			
			public override object Create()
			{
				return new IdPOP3.EIdDoesNotSupportAPOP();
			}
			
			public override object Create(string message, Exception innerException)
			{
				return new IdPOP3.EIdDoesNotSupportAPOP(message, innerException);
			}
		}
	}
	
	public partial class EIdUnrecognizedReply : EIdPOP3Exception
	{
		#region Class Factory
		
		[ComVisible(false), CLSCompliant(false)]
		public partial class EIdUnrecognizedReply_CFC : EIdPOP3Exception.EIdPOP3Exception_CFC
		{
			public EIdUnrecognizedReply_CFC() : base()
			{
				FInstanceTypeHandle = typeof(EIdUnrecognizedReply).TypeHandle;
				// Same parent as the EIdDoesNotSupportAPOP factory, because both exceptions derive
				// directly from EIdPOP3Exception.
				FClassParent = EIdPOP3Exception.EIdPOP3Exception_CFC.Instance;
			}
			
			static EIdUnrecognizedReply_CFC()
			{
				Instance = new EIdUnrecognizedReply_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(EIdUnrecognizedReply).TypeHandle);
			}
			
			public override object Create(string AMsg)
			{
				return new IdPOP3.EIdUnrecognizedReply(AMsg);
			}
			
			public override object Create()
			{
				return new IdPOP3.EIdUnrecognizedReply();
			}
			
			public override object Create(string message, Exception innerException)
			{
				return new IdPOP3.EIdUnrecognizedReply(message, innerException);
			}
		}
		#endregion
	}
}
