/*
 * Small static readers over EF type metadata, used when SQL and parameters are built. They test
 * what kind of type a TypeUsage holds, read facet values with fallbacks, and map EF parameter
 * modes to ADO.NET directions. The Try forms return false, leaving 0 or false in the out value,
 * when a facet is missing or has no usable value. The casting forms throw when the type is of the
 * wrong kind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Metadata.Edm;

namespace IBM.Data.DB2.EntityFramework
{
    /// <summary>
    /// Reads types and facets from EF metadata for SQL generation and parameter creation.
    /// </summary>
    internal static class MetadataHelpers
    {
        internal const string PrecisionFacetName = "Precision";
        internal const string ScaleFacetName = "Scale";
        internal const string MaxLengthFacetName = "MaxLength";

        internal static TEdmType GetEdmType<TEdmType>(TypeUsage typeUsage) where TEdmType : EdmType
        {
            // A plain cast, so a TypeUsage of another EDM type throws InvalidCastException instead
            // of returning null.
            return (TEdmType)typeUsage.EdmType;
        }

        /// <summary>
        /// The element type of a collection, or null for any other type.
        /// </summary>
        internal static TypeUsage GetElementTypeUsage(TypeUsage type)
        {
            CollectionType collectionType = type.EdmType as CollectionType;
            return collectionType == null ? null : collectionType.TypeUsage;
        }

        internal static IList<EdmProperty> GetProperties(TypeUsage typeUsage)
        {
            StructuralType structuralType = typeUsage.EdmType as StructuralType;
            List<EdmProperty> properties = new List<EdmProperty>();
            // A non-structural type, such as a primitive, gives an empty list. Members that are
            // not EdmProperty, such as navigation properties, are skipped.
            if (structuralType != null)
            {
                foreach (EdmMember member in structuralType.Members)
                {
                    EdmProperty property = member as EdmProperty;
                    if (property != null)
                    {
                        properties.Add(property);
                    }
                }
            }
            return properties;
        }

        internal static bool IsCollectionType(TypeUsage typeUsage)
        {
            return typeUsage.EdmType.BuiltInTypeKind == BuiltInTypeKind.CollectionType;
        }

        internal static bool IsPrimitiveType(TypeUsage typeUsage, PrimitiveTypeKind kind)
        {
            PrimitiveType primitiveType = typeUsage.EdmType as PrimitiveType;
            return primitiveType != null && primitiveType.PrimitiveTypeKind == kind;
        }

        internal static PrimitiveTypeKind GetPrimitiveTypeKind(TypeUsage type)
        {
            // Throws InvalidCastException for a non-primitive type, so callers unsure of the type
            // can test with IsPrimitiveType first.
            return ((PrimitiveType)type.EdmType).PrimitiveTypeKind;
        }

        internal static bool IsNullable(TypeUsage type)
        {
            Facet facet;
            // A missing facet and a null value both count as not nullable.
            return type.Facets.TryGetValue("Nullable", false, out facet) && facet.Value != null && (bool)facet.Value;
        }

        internal static bool TryGetMaxLength(TypeUsage type, out int maxLength)
        {
            maxLength = 0;
            // Only String and Binary have a length; any other type returns false with maxLength 0.
            if (!IsPrimitiveType(type, PrimitiveTypeKind.String) && !IsPrimitiveType(type, PrimitiveTypeKind.Binary))
            {
                return false;
            }
            Facet facet;
            // An unbounded facet (a max length) returns false, the same as having no limit.
            // MaxLength 50 returns true and 50.
            if (type.Facets.TryGetValue(MaxLengthFacetName, false, out facet) && !facet.IsUnbounded && facet.Value != null)
            {
                maxLength = (int)facet.Value;
                return true;
            }
            return false;
        }

        internal static bool TryGetIsUnicode(TypeUsage type, out bool isUnicode)
        {
            return TryGetBooleanFacetValue(type, "Unicode", out isUnicode);
        }

        internal static bool TryGetIsFixedLength(TypeUsage type, out bool isFixedLength)
        {
            return TryGetBooleanFacetValue(type, "FixedLength", out isFixedLength);
        }

        private static bool TryGetBooleanFacetValue(TypeUsage type, string facetName, out bool value)
        {
            value = false;
            Facet facet;
            // Unlike the length check, this does not look at IsUnbounded. A missing or null facet
            // returns false with value false.
            if (type.Facets.TryGetValue(facetName, false, out facet) && facet.Value != null)
            {
                value = (bool)facet.Value;
                return true;
            }
            return false;
        }

        internal static T GetFacetValueOrDefault<T>(TypeUsage type, string facetName, T defaultValue)
        {
            Facet facet;
            // An unbounded or null facet falls back to defaultValue. The unboxing cast needs T to
            // be exactly the stored type, or it throws InvalidCastException.
            if (type.Facets.TryGetValue(facetName, false, out facet) && facet.Value != null && !facet.IsUnbounded)
            {
                return (T)facet.Value;
            }
            return defaultValue;
        }

        internal static ParameterDirection ParameterModeToParameterDirection(ParameterMode mode)
        {
            switch (mode)
            {
                case ParameterMode.In:
                    return ParameterDirection.Input;
                case ParameterMode.InOut:
                    return ParameterDirection.InputOutput;
                case ParameterMode.Out:
                    return ParameterDirection.Output;
                case ParameterMode.ReturnValue:
                    return ParameterDirection.ReturnValue;
                default:
                    // Any value outside the four modes throws ArgumentOutOfRangeException naming
                    // mode.
                    throw new ArgumentOutOfRangeException("mode");
            }
        }
    }
}
