/*
 * Reads a bool flag once, when the type is first used, from a static property on a named type in
 * the entry assembly; the flag stays false if that assembly, type or bool property is missing.
 */
using System;
using System.Reflection;

internal static class EscPosSupportDetector
{
	static EscPosSupportDetector()
	{
		string cloudPrntAssemblyTypeName = "MivaDex.CloudPrnt.CloudPrntUtility_EnableFeatures";

		Assembly entryAssembly = Assembly.GetEntryAssembly();
		if (entryAssembly != null)
		{
			Type cloudPrntUtilityType = entryAssembly.GetType(cloudPrntAssemblyTypeName, false);

			if (cloudPrntUtilityType != null)
			{
				var property = cloudPrntUtilityType.GetProperty("EnableEscPosTarget");
				if (property != null && property.PropertyType == typeof(bool))
				{
					EnableEscPos = (bool)property.GetValue(null);
				}
			}
		}
	}

	internal static bool EnableEscPos { get; private set; } = false;
}
