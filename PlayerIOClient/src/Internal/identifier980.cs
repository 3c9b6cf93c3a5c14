/*
 * A subclass of identifier928 over strings that adds no initial values and uses each string value
 * unchanged as its own key.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal {
	using DataDict = System.Collections.Generic.IDictionary<string, identifier932>;


    internal class identifier980 : identifier928<string> {
        public identifier980() { }
		public override void AddInitialValues(DataDict dict) { }
		public override string MakeKey(string value) { return value; }
    }
}
