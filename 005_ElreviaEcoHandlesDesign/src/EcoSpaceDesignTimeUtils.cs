/*
 * Resolves an ECO space type by name through the designer's type resolution service and builds its
 * type system service. The type must expose a public static GetTypeSystemService. If it doesn't, a
 * message goes to the ECO view and null is returned; otherwise the service comes from
 * DefaultEcoSpace.MakeTypeService, not from that method.
 */
using System;
using Elrevia.Eco.Services;
using System.ComponentModel.Design;
using System.Reflection;

namespace Elrevia.Eco.Handles.Design
{

	public class EcoSpaceDesignTimeUtils
	{
		public static Type GetEcoSpaceTypeByTypeName(ITypeResolutionService Trs, string EcoSpaceTypeName)
		{
			Type EcoSpaceType = null;

			// An empty name skips resolution and yields null.
			if( EcoSpaceTypeName != "" )
			{
				EcoSpaceType = Trs.GetType( EcoSpaceTypeName );
			}

			return EcoSpaceType;
		}

		public static ITypeSystemService GetTypeSystemProviderByTypeName(string EcoSpaceTypeName, ITypeResolutionService Trs)
		{
			Type EcoSpaceType = GetEcoSpaceTypeByTypeName( Trs, EcoSpaceTypeName );

			if( EcoSpaceType != null )
			{
				string staticMethodName = "GetTypeSystemService";

				MethodInfo staticMI = EcoSpaceType.GetMethod( staticMethodName, BindingFlags.Static | BindingFlags.Public );
				if (staticMI==null) 
				{
					MessageHelper.AddMessage(string.Format(HandlesDesignResources.GetString("sCannotFindMethod"), staticMethodName, EcoSpaceType.Name));
					return null;
				}
					
				// The static method is only checked for existence here and is never invoked.
				return DefaultEcoSpace.MakeTypeService(EcoSpaceType);
			}

			return null;
		}

	}
}
