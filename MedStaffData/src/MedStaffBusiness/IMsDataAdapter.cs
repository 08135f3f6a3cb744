/*
 * Contract for saving a typed list to a binary file and reading it back.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

namespace MedStaffBusiness
{
    public interface IMsDataAdapter
    {
        void ListBinaryDeserialize<T>(out List<T> list, string path);
        void ListBinarySerialize<T>(List<T> list, string fileName);
    }
}
