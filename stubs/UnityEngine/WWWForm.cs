// Stand-in for the Unity 4 engine: WWWForm, the fields a WWW posts (as application/x-www-form-urlencoded).
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> Internal_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			Internal_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
		}
	}
}
