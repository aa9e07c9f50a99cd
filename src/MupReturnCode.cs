/*
 * Pairs a name with zero or more integer codes; the constructor copies the given codes into a
 * list.
 */
using System.Collections.Generic;

namespace Bootstrapper.Core
{
    public class MupReturnCode
    {
        public MupReturnCode(string name, params int[] codes)
        {
            Name = name;
            Codes.AddRange(codes);
        }
        public string Name { get; }
        public List<int> Codes { get; } = new List<int>();
    }
}
