using System;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

//  .			subsequent accessor
//  Escape		\\.			

class JsonPathReader
{
	/// <summary>
	/// Get values in JObject using JSonPath.
	/// Only single path is supported.
	/// Only the first array on the path is read.
	/// (Do not support specific index of array.)
	/// </summary>
	/// <param name="jsonToken">JObject to be read</param>
	/// <param name="JSonPathStr">Deserialized JSonPath key string</param>
	/// <returns>
	/// Item1:Value  (string or base64string) in JObject file.
	/// Item2:if the value is obtained from array(true) / not(false)
	/// </returns>
	public static Tuple<List<string>, bool> CollectValues(JToken jsonToken, string JSonPathStr)
	{
		// Escaped symbol processing -> Splitting -> Processing each path
		// Process each accessor(=to subsequent object by using once each path)
		string[] accessors = AnalizeJSonPathAccessor(JSonPathStr);
		// Item2 starts false and becomes true only when an array is passed on the path.
		Tuple<List<string>, bool> res = new Tuple<List<string>, bool>(new List<string>(), false);
		ProcessAccessor(ref res, jsonToken, accessors);
		return res;
	}

	/// <summary>
	/// Split by accessor
	/// </summary>
	/// <param name="singlePath"></param>
	/// <returns></returns>
	private static string[] AnalizeJSonPathAccessor(string singlePath)
	{
		// The literal text "\\\\." protects escaped periods from the split and is restored to "."
		// afterwards.
		string tmp = "EscapedPeriod_DefinedByStar";
		singlePath = singlePath.Replace("\\\\.", tmp);
		List<string> tmpArry = new List<string>();
		string[] tks = singlePath.Split('.');
		foreach (string tk in tks)
		{
			tmpArry.Add(tk.Replace(tmp, "."));
		}
		return tmpArry.ToArray();
	}

	/// <summary>
	/// Get JSon object value accessed by single path.
	/// Process for each accessor
	/// </summary>
	/// <param name="valueResult"></param>
	/// <param name="token"></param>
	/// <param name="SplitedPath"></param>
	/// <param name="index_Accessor"></param>
	private static void ProcessAccessor(
		ref Tuple<List<string>, bool> valueResult,
		JToken token,
		string[] SplitedPath,
		int index_Accessor = 0,
		bool hasGetArray = false)
	{
		// Walks JSON along the split keys, collecting leaf values into valueResult.Item1.
		if (index_Accessor >= SplitedPath.Length)
		{
			return;
		}

		if (token is JObject)
		{
			// Guide to the subsequent object
			foreach (KeyValuePair<string, JToken> item in (JObject)token)
			{
				// Get object if accessor(key) matches Json key
				if (item.Key == SplitedPath[index_Accessor])
				{
					if (item.Value is JValue)
					{
						// A matching JValue is re-entered at the same index so the JValue branch
						// below records it if this is the last key.
						ProcessAccessor(ref valueResult, item.Value, SplitedPath, index_Accessor, hasGetArray);
					}
					else if (item.Value is JObject)
					{
						ProcessAccessor(ref valueResult, item.Value, SplitedPath, index_Accessor + 1, hasGetArray);
					}
					else if (item.Value is JArray)
					{
						// Only the first array on a path is expanded; any array nested under it
						// yields nothing more.
						if (hasGetArray)
						{
							return;
						}

						JArray arry = (JArray)item.Value;

						// In the case of array
						hasGetArray = true;

						// Process each JToken in JArray
						Tuple<List<string>, bool> resultCallback = new Tuple<List<string>, bool>(valueResult.Item1, true);
						// The tuple is immutable, so a new one sharing the same list is made to
						// set Item2 to true.
						valueResult = resultCallback;
						foreach (JToken ary_itm in arry)
						{
							if (ary_itm is JObject)
							{
								ProcessAccessor(ref valueResult, ary_itm, SplitedPath, index_Accessor + 1, hasGetArray);
							}
							else if (ary_itm is JArray)
							{
								// An array directly inside the array stops the walk, ignoring the
								// remaining elements.
								return;
							}
							else
							{
								ProcessAccessor(ref valueResult, ary_itm, SplitedPath, index_Accessor, hasGetArray);
							}
						}
					}
				}
			}
		}
		else if (token is JValue && index_Accessor == SplitedPath.Length - 1)
		{
			// Get values
			JValue jValue = (JValue)token;

			//support booleans
			if (token.Type == JTokenType.Boolean)
			{
				// Booleans are lower-cased so they read "true"/"false" like JSON rather than
				// .NET's "True"/"False".
				valueResult.Item1.Add(jValue.Value.ToString().ToLower());
			}
			//support nulls
			else if (token.Type == JTokenType.Null)
			{
				valueResult.Item1.Add(String.Empty);
			}
			//support the rest
			else
			{
				valueResult.Item1.Add(jValue.Value.ToString());
			}
		}
	}

	/// <summary>
	/// Get the path accessed by single path up to the first array.
	/// Returns empty string when no array is found on the path.
	/// </summary>
	/// <param name="token"></param>
	/// <param name="JSonPathStr"></param>
	public static string GetPathBeforeArray(
		JToken token,
		string JSonPathStr)
	{
		string valueResult = String.Empty;
		bool hasGetArray = false;
		// Splits on plain '.', without the escape handling in CollectValues, so an escaped period
		// is treated as a separator here.
		ProcessAccessorFirstValue(ref hasGetArray, ref valueResult, token, JSonPathStr.Split('.'));

		if (hasGetArray == false)
		{
			return String.Empty;
		}
		return valueResult;
	}

	/// <summary>
	/// Build the path accessed by single path up to the first array.
	/// Process for each accessor
	/// </summary>
	/// <param name="hasGetArray"></param>
	/// <param name="valueResult"></param>
	/// <param name="token"></param>
	/// <param name="SplitedPath"></param>
	/// <param name="index_Accessor"></param>
	private static void ProcessAccessorFirstValue(
		ref bool hasGetArray,
		ref string valueResult,
		JToken token,
		string[] SplitedPath,
		int index_Accessor = 0)
	{
		if (index_Accessor >= SplitedPath.Length)
		{
			return;
		}


		// ".'" will not be written at the beginning,
		// and ".'" will not be written at the end because it is removed by escaped symbol process.
		if (index_Accessor != 0)
		{
			valueResult += ".";
		}
		// The key is appended before matching, so the result includes the array's own key. For
		// example "a.b.c" with b an array gives "a.b".
		valueResult += SplitedPath[index_Accessor];

		if (token is JObject)
		{
			// Guide to the subsequent object
			foreach (KeyValuePair<string, JToken> item in (JObject)token)
			{
				// Get object if accessor(key) matches Json key
				if (item.Key == SplitedPath[index_Accessor])
				{
					if (item.Value is JArray)
					{
						hasGetArray = true;
						return;
					}

					if (item.Value is JObject)
					{
						ProcessAccessorFirstValue(ref hasGetArray, ref valueResult, item.Value, SplitedPath, index_Accessor + 1);
					}
				}
			}
		}
	}
}
