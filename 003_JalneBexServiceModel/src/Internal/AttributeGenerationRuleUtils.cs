/*
 * These extension methods sort attribute generation rules into groups. The groups cover
 * reverse-sync rules, rules that target a nested object rule, and rules that copy an
 * object-reference attribute onto another object-reference attribute. Each filter runs a LINQ
 * Where over the source and wraps the result in a new collection, leaving the source collection as
 * it was. Reference detection finds the object type through GetUsedObjectType, then looks the
 * attribute up in a schema provider. ObjectRuleComparer decides when two object rules match, by
 * rule type and case-insensitive type names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QC = JalneBex.ServiceModel;

namespace JalneBex.ServiceModel.Internal 
{
    public static class AttributeGenerationRuleUtils
    {
        /// <summary>
        /// True only for AttributeValue rules whose source attribute and target attribute are both
        /// object references. For a reverse-sync rule the sides swap: the source attribute is
        /// looked up on targetObjectType with dstSchemaProvider, and the target attribute on
        /// sourceObjectType with srcSchemaProvider.
        /// </summary>
        public static bool IsReferenceRule(this QC.AttributeGenerationRule rule, String sourceObjectType, QC.Internal.ISchemaProvider srcSchemaProvider, String targetObjectType, QC.Internal.ISchemaProvider dstSchemaProvider)
        {
            if (rule.ValueRule.RuleType == QC.ValueGenerationRuleType.AttributeValue)
            {
                Boolean isReverseSyncRule = rule.IsReverseSyncRule;
                QC.AttributeValueRule valueRule = rule.ValueRule.AsAttributeValueRule;

                Boolean isRefAttr = IsReferenceAttribute(valueRule.ObjectRule,
                                                         isReverseSyncRule ? targetObjectType : sourceObjectType,
                                                         valueRule.SourceAttributeName,
                                                         isReverseSyncRule ? dstSchemaProvider : srcSchemaProvider);
                // The target side is checked only when the source attribute is already a
                // reference, so a non-reference source costs one schema lookup.
                if (isRefAttr)
                {
                    return IsReferenceAttribute(rule.TargetObjectRule,
                                                isReverseSyncRule ? sourceObjectType : targetObjectType,
                                                rule.TargetAttributeName,
                                                isReverseSyncRule ? srcSchemaProvider : dstSchemaProvider); 
                }
            }

            return false;
        }

        /// <summary>
        /// Merge rules never count as reverse-sync, even when their IsReverseSyncRule flag is set.
        /// </summary>
        public static Boolean IsReverseSyncRule(this QC.AttributeGenerationRule rule)
        {
            return rule.ValueRule.RuleType != QC.ValueGenerationRuleType.MergeRule && rule.IsReverseSyncRule;
        }

        /// <summary>
        /// Together with ExceptBackSyncRules this splits a collection so that each rule lands in
        /// exactly one of the two results.
        /// </summary>
        public static QC.AttributeGenerationRuleCollection BackSyncRules(this QC.AttributeGenerationRuleCollection source)
        {
            return new QC.AttributeGenerationRuleCollection(source.Where(rule => IsReverseSyncRule(rule)));
        }

        public static QC.AttributeGenerationRuleCollection ExceptBackSyncRules(this QC.AttributeGenerationRuleCollection source)
        {
            return new QC.AttributeGenerationRuleCollection(source.Where(rule => !IsReverseSyncRule(rule)));
        }

        /// <summary>
        /// Each rule may cause up to two schemaProvider.GetAttributes calls, one for each side of
        /// the rule.
        /// </summary>
        public static QC.AttributeGenerationRuleCollection ReferenceRules(this QC.AttributeGenerationRuleCollection source, 
                                                                string sourceObjectType, QC.Internal.ISchemaProvider srcSchemaProvider,
                                                                String targetObjectType, QC.Internal.ISchemaProvider dstSchemaProvider)
        {
            return new QC.AttributeGenerationRuleCollection(source.Where(rule => IsReferenceRule(rule, sourceObjectType, srcSchemaProvider, targetObjectType, dstSchemaProvider)));
        }

        public static QC.AttributeGenerationRuleCollection ExceptReferenceRules(this QC.AttributeGenerationRuleCollection source,
                                                                string sourceObjectType, QC.Internal.ISchemaProvider srcSchemaProvider,
                                                                String targetObjectType, QC.Internal.ISchemaProvider dstSchemaProvider)
        {
            return new QC.AttributeGenerationRuleCollection(source.Where(rule => !IsReferenceRule(rule, sourceObjectType, srcSchemaProvider, targetObjectType, dstSchemaProvider)));
        }

        /// <summary>
        /// A rule counts as a nested operation when it has a TargetObjectRule.
        /// ExceptNestedOperationsRules keeps the rest, so the two filters are complementary.
        /// </summary>
        public static QC.AttributeGenerationRuleCollection NestedOperationsRules(this QC.AttributeGenerationRuleCollection source)
        {
            return new QC.AttributeGenerationRuleCollection(source.Where(rule => rule.TargetObjectRule != null));
        }

        public static QC.AttributeGenerationRuleCollection ExceptNestedOperationsRules(this QC.AttributeGenerationRuleCollection source)
        {
            return new QC.AttributeGenerationRuleCollection(source.Where(rule => rule.TargetObjectRule == null));
        }

        /// <summary>
        /// Builds the new collection from each rule's Clone() result instead of the original rule
        /// instances.
        /// </summary>
        public static QC.AttributeGenerationRuleCollection Clone(this QC.AttributeGenerationRuleCollection source)
        {
            return new QC.AttributeGenerationRuleCollection(source.Select(rule => rule.Clone()));
        }

        /// <summary>
        /// Matching uses ObjectRuleComparer, so a rule whose ParentContainerType is "OU" matches an
        /// argument with "ou".
        /// </summary>
        public static QC.AttributeGenerationRuleCollection WhereTargetObjectRuleEquals(this QC.AttributeGenerationRuleCollection source, QC.ObjectRule targetObjectRule)
        {
            // Rules with no target object rule are excluded, even when the argument is null.
            return new QC.AttributeGenerationRuleCollection(source.Where(rule => rule.TargetObjectRule != null && ObjectRuleComparer.Instance.Equals(rule.TargetObjectRule, targetObjectRule)));
        }

        /// <summary>
        /// True when any one of the capitalization, cut or trim options is set.
        /// </summary>
        public static Boolean HaveOptions(this QC.AttributeValueRule rule)
        {
            return rule.ChangeCapitalization || rule.CutAttributeValue || rule.TrimAttributeValue;
        }

        /// <summary>
        /// Returns false when the provider returns no attribute set, when attrName is null or
        /// empty, when the attribute is absent, or when its schema is not an object reference.
        /// schemaProvider itself must be non-null.
        /// </summary>
        private static Boolean IsReferenceAttribute(QC.ObjectRule objectRule, String objectType, String attrName, QC.Internal.ISchemaProvider schemaProvider)
        {
            String usedObjectType = GetUsedObjectType(objectRule, objectType);
           
            AttributeSchemaCollection attributes = schemaProvider.GetAttributes(usedObjectType);
            QC.AttributeSchema attrSchema = null;

            if (attributes != null && !String.IsNullOrEmpty(attrName)
                && attributes.TryGetValue(attrName, out attrSchema)
                && attrSchema.IsObjectReference)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A ReferencedObject rule gives its ReferencedObjectType, and a ParentContainer rule gives
        /// its ParentContainerType. A null rule or any other rule type falls back to the default.
        /// For example, a ReferencedObject rule whose type is "group" makes the lookup use "group".
        /// </summary>
        private static String GetUsedObjectType(QC.ObjectRule targetObjectRule, String defaultObjectType)
        {
            if (targetObjectRule == null)
                return defaultObjectType;

            if (targetObjectRule.RuleType == QC.ObjectRuleType.ReferencedObject)
                return targetObjectRule.AsReferencedObjectRule.ReferencedObjectType;

            if (targetObjectRule.RuleType == QC.ObjectRuleType.ParentContainer)
                return targetObjectRule.AsParentContainerRule.ParentContainerType;

            return defaultObjectType;
        }
    }

    /// <summary>
    /// Two object rules are equal when they are the same instance, or when they share a RuleType
    /// and their type names match without regard to case. Only ReferencedObject and ParentContainer
    /// rules can be equal as distinct instances.
    /// </summary>
    public class ObjectRuleComparer : IEqualityComparer<QC.ObjectRule>
    {
        public static readonly ObjectRuleComparer Instance = new ObjectRuleComparer();
        static readonly StringComparer stringComparer = StringComparer.OrdinalIgnoreCase;

        public Boolean Equals(QC.ObjectRule x, QC.ObjectRule y)
        {
            if (ReferenceEquals(x, y))
                return true;

            if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                return false;

            if (x.RuleType != y.RuleType)
                return false;

            // ReferencedObject rules must match on both the reference attribute and the referenced
            // object type.
            if (x.RuleType == QC.ObjectRuleType.ReferencedObject)
            {
                var refObjRuleX = x.AsReferencedObjectRule;
                var refObjRuleY = y.AsReferencedObjectRule;
                return (stringComparer.Equals(refObjRuleX.ReferenceAttribute, refObjRuleY.ReferenceAttribute) && 
                        stringComparer.Equals(refObjRuleX.ReferencedObjectType, refObjRuleY.ReferencedObjectType));
            }

            if (x.RuleType == QC.ObjectRuleType.ParentContainer)
                return stringComparer.Equals(x.AsParentContainerRule.ParentContainerType, y.AsParentContainerRule.ParentContainerType);

            // Distinct instances of any other rule type are never equal, because the same-instance
            // case was handled first.
            return false;
        }

        /// <summary>
        /// Names are hashed with the same case-insensitive comparer that Equals uses, so "Group"
        /// and "group" produce one hash. Both obj and its hashed names must be non-null, since
        /// StringComparer.GetHashCode throws on null.
        /// </summary>
        public int GetHashCode(QC.ObjectRule obj)
        {
            if (obj.RuleType == QC.ObjectRuleType.ReferencedObject)
            {
                var refRule = obj.AsReferencedObjectRule;
                return obj.RuleType.GetHashCode() + 
                       stringComparer.GetHashCode(refRule.ReferenceAttribute) + 
                       stringComparer.GetHashCode(refRule.ReferencedObjectType);
            }

            if (obj.RuleType == QC.ObjectRuleType.ParentContainer)
                return obj.RuleType.GetHashCode() + stringComparer.GetHashCode(obj.AsParentContainerRule.ParentContainerType);

            return obj.GetHashCode();
        }
    }
}
