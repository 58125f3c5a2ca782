/*
 * One layout algorithm: doLayout reads a ManagerRequest, writes a ManagerResponse and returns a
 * Boolean.
 */
using System;

namespace com.tormera.modules.nlayout.algorithm
{
	public interface Algorithm
	{
		System.Boolean doLayout(com.tormera.modules.nlayout.algorithm.ManagerRequest request, com.tormera.modules.nlayout.algorithm.ManagerResponse response);
	}
}
