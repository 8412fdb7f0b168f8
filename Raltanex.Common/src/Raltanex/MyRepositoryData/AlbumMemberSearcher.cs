/*
 * Holds a list of criteria and tests album members against them, joined by AND or, when doOR is
 * set, by OR. Each criterion names an integrated property or a custom one. An integrated property
 * is read from the member, or for the category from its album through IGetDetailById; a custom
 * property is read from the member's dictionary. Each value is then compared in a way chosen by
 * its runtime type. The searcher and its criteria are serializable, so one built in one place can
 * be evaluated elsewhere.
 */
using System;
using System.Collections.Generic;
using Raltanex.Common.CBO;
using Raltanex.Common.Enums;
using Raltanex.Common.Types;

namespace Raltanex.MyRepositoryData
{
    /// <summary>
    /// Search criteria over the integrated and the custom properties of album members, joined by
    /// AND or, with doOR, by OR.
    /// </summary>
    [Serializable]
    public class AlbumMemberSearcher
    {
        public List<SearchCriterium> searchCriteria = new List<SearchCriterium>();

        /// <summary>
        /// False joins the criteria by AND, true by OR.
        /// </summary>
        public bool doOR;

        /// <summary>
        /// Affects only text comparisons, which use the current culture either way.
        /// </summary>
        public bool CaseSensitiveSearch { get; set; }

        /// <summary>
        /// Adds a criterion; property is an IntegratedPropertyEnum value (also as its number) or a
        /// CustomPropertyInfo.
        /// </summary>
        public void AddCriterium(string caption, object property, object value, SearchOperatorEnum searchOperator)
        {
            searchCriteria.Add(new SearchCriterium { Caption = caption, Property = property, Value = value, Operator = searchOperator });
        }

        public bool EvaulateSearch(AlbumMember albumMember, IGetDetailById details)
        {
            foreach (SearchCriterium criterium in searchCriteria)
            {
                // Short-circuits: the first result equal to doOR decides the whole search. That is
                // the first true result under OR, or the first false one under AND. With no
                // criteria the loop never runs and the answer is !doOR, so AND matches every
                // member and OR matches none.
                if (Evaluate(criterium, GetValue(albumMember, criterium.Property, details)) == doOR)
                {
                    return doOR;
                }
            }
            return !doOR;
        }

        private static object GetValue(AlbumMember albumMember, object property, IGetDetailById details)
        {
            CustomPropertyInfo customProperty = property as CustomPropertyInfo;
            if (customProperty != null)
            {
                object value;
                // A member without this custom property leaves value null, which Evaluate treats
                // as missing.
                albumMember.CustomProperties.TryGetValue(customProperty.Id, out value);
                return value;
            }
            // Convert.ToInt32 accepts the property as a boxed enum or as its number; a number not
            // listed falls to the default, FileSize.
            switch ((IntegratedPropertyEnum)Convert.ToInt32(property))
            {
                case IntegratedPropertyEnum.Category:
                    // The category is kept on the album, not on the member, so it is looked up by
                    // AlbumId; an unknown album gives null, which counts as missing.
                    AlbumItem album = details.GetAlbumById(albumMember.AlbumId);
                    return album == null ? null : (object)album.CategoryId;
                case IntegratedPropertyEnum.Name:
                    return albumMember.Name;
                case IntegratedPropertyEnum.HasVoiceComment:
                    return albumMember.HasVoiceComment;
                case IntegratedPropertyEnum.DateOfInsertToSystem:
                    return albumMember.DateOfInsertToSystem;
                case IntegratedPropertyEnum.DateOfLastUpdate:
                    return albumMember.TimeStamp;
                case IntegratedPropertyEnum.LastVersionNumber:
                    return albumMember.LastVersionNumber;
                case IntegratedPropertyEnum.CreatedBy:
                    return albumMember.CreatedBy;
                default:
                    return albumMember.FileSize;
            }
        }

        /// <summary>
        /// Compares the member's value with the criterion's: text as text, in the chosen case
        /// sensitivity; dates to the minute, as the search dialog shows them; everything else as a
        /// number or by equality. A member without the value meets only the negative operators.
        /// </summary>
        private bool Evaluate(SearchCriterium criterium, object memberValue)
        {
            if (memberValue == null)
            {
                // For a missing value only NotEqual and NotContains hold, so a member lacking a
                // custom property matches "does not contain x".
                return criterium.Operator == SearchOperatorEnum.NotEqual || criterium.Operator == SearchOperatorEnum.NotContains;
            }
            int comparison;
            // Text comparison is chosen when either side is a string; Convert.ToString turns the
            // other side into text, so a number can be matched as text.
            if (memberValue is string || criterium.Value is string)
            {
                StringComparison comparisonType = CaseSensitiveSearch ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
                string text = Convert.ToString(memberValue);
                string searched = Convert.ToString(criterium.Value);
                switch (criterium.Operator)
                {
                    case SearchOperatorEnum.Contains:
                        return text.IndexOf(searched, comparisonType) >= 0;
                    case SearchOperatorEnum.NotContains:
                        return text.IndexOf(searched, comparisonType) < 0;
                    case SearchOperatorEnum.StarstWith:
                        return text.StartsWith(searched, comparisonType);
                    case SearchOperatorEnum.EndsWith:
                        return text.EndsWith(searched, comparisonType);
                }
                // Operators other than the four text ones order the two strings by the current
                // culture; ignoring case, "apple" against "Banana" is LessThan.
                comparison = string.Compare(text, searched, comparisonType);
            }
            else if (memberValue is DateTime)
            {
                // Both sides are cut to the minute, so 10:15:59 equals 10:15:00. The cast throws
                // InvalidCastException when the criterion's value is no DateTime.
                comparison = ToMinute((DateTime)memberValue).CompareTo(ToMinute((DateTime)criterium.Value));
            }
            else if (memberValue is bool)
            {
                // Booleans give 0 when equal and 1 when they differ, so a mismatch counts as
                // greater.
                comparison = memberValue.Equals(criterium.Value) ? 0 : 1;
            }
            else
            {
                // Numbers of different types are compared as decimal, so a short 5 equals an int
                // 5.
                comparison = Convert.ToDecimal(memberValue).CompareTo(Convert.ToDecimal(criterium.Value));
            }
            switch (criterium.Operator)
            {
                case SearchOperatorEnum.Equal:
                    return comparison == 0;
                case SearchOperatorEnum.NotEqual:
                    return comparison != 0;
                case SearchOperatorEnum.LessThan:
                    return comparison < 0;
                case SearchOperatorEnum.LessThanOrEqual:
                    return comparison <= 0;
                case SearchOperatorEnum.GreaterThan:
                    return comparison > 0;
                case SearchOperatorEnum.GreaterThanOrEqual:
                    return comparison >= 0;
                default:
                    // The text-only operators land here for values that are not text and give
                    // false.
                    return false;
            }
        }

        /// <summary>
        /// Drops seconds and smaller units; the result has Unspecified kind whatever the input's
        /// Kind was.
        /// </summary>
        private static DateTime ToMinute(DateTime value)
        {
            return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, 0);
        }
    }

    /// <summary>
    /// One condition: Property chooses the member's value and Value is what it is compared with.
    /// Caption is carried along but not read during evaluation.
    /// </summary>
    [Serializable]
    public class SearchCriterium
    {
        public string Caption { get; set; }

        public object Property { get; set; }

        public object Value { get; set; }

        public SearchOperatorEnum Operator { get; set; }
    }
}
