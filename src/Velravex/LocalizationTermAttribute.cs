/*
 * Attribute that marks a string field as a localization term, with an optional filter string.
 */
using UnityEngine;

namespace Velravex {
    public class LocalizationTermAttribute : PropertyAttribute {
        public string filter;

        public LocalizationTermAttribute(string filter = "") {
            this.filter = filter;
        }
    }
}
