using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

using Cynorix.Datatypes;
using Cynorix.Dtm.Functions;

namespace Cynorix.InteractionManagement.Utilities
{
	/// <summary>
	/// Utility to handle Cynorix data types.
	/// 
	/// Note: Cynorix data types can be scalar Cynorix data types (for example, CynorixBoolean, CynorixString) or Cynorix list data types (for
	///       example, CynorixStructure). Only that types can be instantiated at runtime that are derived directly from a specialized type of
	///       CynorixDataType<T> or CynorixList<T>.
	/// </summary>
	internal static class CynorixDatatypeHelper
	{
		// Can not use C# instanceof operator because Cynorix data type is a generic class (compiler error "is double").
		private static readonly Type CynorixDataType = typeof (CynorixDatatype<>);
		private static readonly Type CynorixListType = typeof (CynorixList<>);

		/// <summary>
		/// Get the kind of Cynorix data type of an object type.
		/// </summary>
		/// <param name="objectType">The type to get the Cynorix data type kind for.</param>
		/// <returns>CynorixDatatype. In case of invalid type retunrs CynorixDatatypes.Invalid.</returns>
		public static CynorixDatatypes GetCynorixDatatype(Type objectType)
		{
			// Stays Invalid for a null type, for Object, for interfaces and for any type whose
			// base chain reaches neither generic definition.
			var result = CynorixDatatypes.Invalid;

			// Note: Generic Cynorix data types (CynorixDatatype<>, CynorixList<>) can not be instantiated directly, therefore these Cynorix data types 
			//       can not occur here.
			for (Type type = objectType; type != null && type != typeof (Object); type = type.BaseType)
			{
				// The loop walks every base class, so types derived several levels below
				// CynorixDatatype<T> or CynorixList<T> are found too.
				if (type.IsGenericType)
				{
					Type generic = type.GetGenericTypeDefinition();
					// The first match walking upward from the most derived type wins.
					if (generic == CynorixDataType)
					{
						result = CynorixDatatypes.CynorixDatatype;
						break;
					}
					if (generic == CynorixListType)
					{
						result = CynorixDatatypes.CynorixList;
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Get flag if an object type is a valid Cynorix data type.
		/// </summary>
		/// <param name="objectType">The type to check for being a Cynorix data type or not.</param>
		/// <returns>Flag if type is a Cynorix data type or not.</returns>
		public static bool IsCynorixDatatype(Type objectType)
		{
			// A null type gives false.
			return GetCynorixDatatype(objectType) != CynorixDatatypes.Invalid;
		}

		/// <summary>
		/// Create a clone of an object if it is a Cynorix data type or a list that contains Cynorix data types.
		/// </summary>
		/// <param name="originalObject">The original object to clone.</param>
		/// <returns>The cloned object, or the original object if it is not a Cynorix data type.</returns>
		public static object CloneCynorixDatatypeObject(object originalObject)
		{
			// Null gives null.
			if (originalObject == null)
			{
				return null;
			}

			// Objects that are neither Cynorix data types nor arrays of them come back as the same
			// reference, not copied.
			object result = originalObject;
			Type originalObjectType = originalObject.GetType();
			if (IsCynorixDatatype(originalObjectType))
			{
				result = CloneSingleCynorixData(originalObject);
			}
			else if (originalObjectType.IsArray && IsCynorixDatatype(originalObjectType.GetElementType()))
			{
				// The copy is always an object[], not an array of the original element type.
				result = CloneCynorixDataArray(originalObject as object[]);
			}

			return result;
		}

		/// <summary>
		/// Create a clone of a list of objects if it contains Cynorix data types.
		/// </summary>
		/// <param name="objects">The original list of objects to clone.</param>
		/// <returns>The list of cloned objects, or the original objects if it do not contain Cynorix data types.</returns>
		public static object[] CloneCynorixDatatypeObjects(object[] objects)
		{
			// The array must not be null. The returned array is always new, and null elements stay
			// null.
			int objectsCount = objects.Length;
			var clonedObjects = new object[objectsCount];

			for (int index = 0; index < objectsCount; index++)
			{
				clonedObjects[index] = CloneCynorixDatatypeObject(objects[index]);
			}

			return clonedObjects;
		}

		/// <summary>
		/// Compares two objects by content if they are CYNORIX Datatypes.
		/// </summary>
		/// <param name="objA">The An object to compare with objB.</param>
		/// <param name="objB">The An object to compare with objA.</param>
		/// <returns>true if the parameters objA and objB are considered equal; otherwise false.</returns>
		public static bool CynorixDatatypeEquals(Object objA, Object objB)
		{
			// Two nulls are equal, while exactly one null is unequal.
			if (objA == null || objB == null)
			{
				return objA == null && objB == null;
			}

			var type = objA.GetType();
			// The runtime types must match exactly, so a derived instance never equals a base
			// instance, even with the same content.
			if (objB.GetType() != type)
			{
				return false;
			}

			var datatype = GetCynorixDatatype(type);

			if (datatype == CynorixDatatypes.CynorixDatatype)
			{
				return SingleCynorixDataEquals(objA, objB);
			}

			// IList equals datatype IList<CynorixDatatype> or datatype Array.
			var listA = objA as IList;
			var listB = objB as IList;
			if (datatype == CynorixDatatypes.CynorixList)
			{
				return CynorixListEquals(listA, listB);
			}

			// Only arrays of scalar Cynorix types are compared item by item. Arrays of list types
			// fall through to Equals, which is reference equality for arrays.
			if (type.IsArray && GetCynorixDatatype(type.GetElementType()) == CynorixDatatypes.CynorixDatatype)
			{
				return CynorixListEquals(listA, listB);
			}

			// Other objects use their own Equals, which compares content for strings and boxed
			// values.
			return objA.Equals(objB);
		}
	
		private static object[] CloneCynorixDataArray(object[] originalArray)
		{
			int numberOfElements = originalArray.Length;
			var clonedArray = new object[numberOfElements];

			for (int element = 0; element < numberOfElements; element++)
			{
				clonedArray[element] = CloneSingleCynorixData(originalArray[element]);
			}

			return clonedArray;
		}

		private static object CloneSingleCynorixData(object originalObject)
		{
			// This is an exact type check, so a subclass of FunctionInfo takes the reflection path
			// instead.
			if (originalObject.GetType() == typeof (FunctionInfo))
			{
				return CloneFunctionInfo(originalObject as FunctionInfo);
			}

			object result = originalObject;

			// We use reflection to call protected Clone-Method.
			MethodInfo methodInfo = originalObject.GetType().GetMethod("Clone", BindingFlags.Instance | BindingFlags.Public);

			// Without a public instance Clone, the original reference is returned unchanged.
			if (methodInfo != null)
			{
				// Exceptions thrown inside Clone arrive wrapped in TargetInvocationException.
				result = methodInfo.Invoke(originalObject, new object[0]);
			}

			return result;
		}

		/// <summary>
		/// Clone a functionInfo object by using the DataContractSerializer.
		/// 
		/// This is necessary because CloneSingleCynorixData calls protected Clone-Method that performs a MemberwiseClone,
		/// which is not sufficient for FunctionInfo.
		/// </summary>
		/// <param name="originalObject">The original object to clone.</param>
		/// <returns>The cloned object.</returns>
		private static FunctionInfo CloneFunctionInfo(FunctionInfo originalObject)
		{
			// Runtime argument description types are collected so the serializer accepts
			// subclasses it would otherwise reject as unknown.
			var knownTypes = new List<Type>();

			GetKnownTypes(originalObject.FunctionItems, knownTypes);

			DataContractSerializer serializer = knownTypes.Count > 0 ? new DataContractSerializer(typeof (FunctionInfo), knownTypes) : new DataContractSerializer(typeof (FunctionInfo));

			using (var memoryStream = new MemoryStream())
			{
				serializer.WriteObject(memoryStream, originalObject);
				// The stream is rewound so that ReadObject starts at what was just written instead
				// of at the end.
				memoryStream.Seek(0, SeekOrigin.Begin);

				return (FunctionInfo) serializer.ReadObject(memoryStream);
			}
		}

		/// <summary>
		/// Get a list of all function argument types, that are not part of the known types (because they are not derived from FunctionArgumentDescription).
		/// </summary>
		/// <param name="functionItems">The list of function items to read argument description types from.</param>
		/// <param name="knownTypes">A list of additional types that are need to be added to all known types when using the DataContractSerializer.</param>
		private static void GetKnownTypes(CynorixList<FunctionItem> functionItems, List<Type> knownTypes)
		{
			foreach (var functionItem in functionItems)
			{
				// Items that are neither commands nor groups contribute no types.
				var command = functionItem as CommandFunction;
				if (command != null)
				{
					// Add missing input and return types.
					if (command.InputArguments != null)
					{
						foreach (FunctionArgumentDescription inputParameter in command.InputArguments)
						{
							// The Contains check keeps each type in the list only once.
							if (!knownTypes.Contains(inputParameter.GetType()))
							{
								knownTypes.Add(inputParameter.GetType());
							}
						}
					}
					if (command.OutputArguments != null)
					{
						foreach (FunctionArgumentDescription outputParameter in command.OutputArguments)
						{
							if (!knownTypes.Contains(outputParameter.GetType()))
							{
								knownTypes.Add(outputParameter.GetType());
							}
						}
					}
				}

				// Recursion depth equals the nesting depth of groups.
				var group = functionItem as FunctionGroup;
				if (group != null)
				{
					// Continue searching function items.
					GetKnownTypes(group.FunctionItems, knownTypes);
				}
			}
		}

		private static bool SingleCynorixDataEquals(Object objA, Object objB)
		{
			var type = objA.GetType();

			// Private fields declared on base classes are not returned by GetFields, so they are
			// not compared.
			FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
			foreach (FieldInfo fieldInfo in fields)
			{
				// Compare all members (properties and values) by content, not by reference.
				object fieldA = fieldInfo.GetValue(objA);
				object fieldB = fieldInfo.GetValue(objB);

				// Two null fields count as equal. A non-null fieldA with a null fieldB reaches
				// CynorixDatatypeEquals and gives false.
				if (fieldA == null)
				{
					if (fieldB != null)
					{
						return false;
					}
				}
				else if (!CynorixDatatypeEquals(fieldA, fieldB))
				{
					return false;
				}
			}

			return true;
		}

		private static bool CynorixListEquals(IList listA, IList listB)
		{
			// Null here means one argument was not an IList.
			if (listA == null || listB == null)
			{
				// Incorrect types.
				return false;
			}

			var itemCount = listA.Count;
			// Lists of different length are unequal without comparing items, and two empty lists
			// are equal.
			if (listB.Count != itemCount)
			{
				return false;
			}

			for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
			{
				// Order matters, so the same items in a different order are unequal.
				if (!CynorixDatatypeEquals(listA[itemIndex], listB[itemIndex]))
				{
					return false;
				}
			}
			return true;
		}
	}
}
