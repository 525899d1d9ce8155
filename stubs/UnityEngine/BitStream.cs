// Stand-in for the Unity 4 engine: BitStream, the state an observed script writes (owner) or reads (others) in OnSerializeNetworkView.
using System.IO;

namespace UnityEngine
{
	public class BitStream
	{
		readonly bool writing;
		readonly MemoryStream data;
		readonly BinaryWriter writer;
		readonly BinaryReader reader;

		internal BitStream()
		{
			writing = true;
			data = new MemoryStream();
			writer = new BinaryWriter(data);
		}

		internal BitStream(byte[] received)
		{
			data = new MemoryStream(received);
			reader = new BinaryReader(data);
		}

		public bool isWriting { get { return writing; } }

		internal byte[] Internal_Bytes() { return data.ToArray(); }

		/// <summary>
		/// Only float and Vector3 overloads exist here; Unity also serializes bool, int, short,
		/// char and Quaternion.
		/// </summary>
		public void Serialize(ref float value)
		{
			if (writing) writer.Write(value);
			else value = reader.ReadSingle();
		}

		public void Serialize(ref Vector3 value)
		{
			if (writing) { writer.Write(value.x); writer.Write(value.y); writer.Write(value.z); }
			else value = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
		}
	}
}
