/*
 * Declares a string key-value store: get and set by key, plus a replaceable Mappings dictionary.
 */
using System.Collections.Generic;

namespace MedStaff.Domain
{
    public interface IRegistry
    {
        void SetValue(string key, string value);
        string GetValue1(string key);
        string GetValue(string key);
        Dictionary<string, string> Mappings { get; set; }
    }
}
