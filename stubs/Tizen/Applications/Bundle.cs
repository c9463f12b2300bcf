// Stands in for the watch: a bundle of string values handed between applications.
using System.Collections.Generic;

namespace Tizen.Applications
{
    public class Bundle
    {
        public IDictionary<string, string> Values { get; } = new Dictionary<string, string>();
    }
}
