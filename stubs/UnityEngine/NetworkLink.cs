// Stand-in for the Unity 4 engine: the loopback TCP sockets under Network. The server listens on 127.0.0.1 and holds one
// link per client; a client holds one link to the server (player 0). Background threads only read whole messages
// (length-prefixed) into a queue; the main thread handles them in Network's part of the frame and does all sending.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UnityEngine
{
	internal sealed class NetworkLink
	{
		internal const int Data = 0, Accepted = 1, Closed = 2;

		internal sealed class Item
		{
			public int kind;
			public int from;
			public byte[] body;
			public TcpClient client;
		}

		internal readonly ConcurrentQueue<Item> incoming = new ConcurrentQueue<Item>();
		readonly Dictionary<int, TcpClient> peers = new Dictionary<int, TcpClient>();
		TcpListener listener;

		internal static NetworkLink Listen(int port)
		{
			NetworkLink link = new NetworkLink();
			link.listener = new TcpListener(IPAddress.Loopback, port);
			link.listener.Start();
			TcpListener l = link.listener;
			Start(() => {
				while (true) {
					TcpClient c;
					try { c = l.AcceptTcpClient(); } catch (Exception) { return; }
					link.incoming.Enqueue(new Item { kind = Accepted, client = c });
				}
			});
			return link;
		}

		internal static NetworkLink Connect(IPAddress address, int port)
		{
			TcpClient c = new TcpClient();
			c.Connect(address, port);
			NetworkLink link = new NetworkLink();
			link.Add(0, c);
			return link;
		}

		internal void Add(int player, TcpClient c)
		{
			c.NoDelay = true;
			peers[player] = c;
			Start(() => {
				try {
					BinaryReader r = new BinaryReader(c.GetStream());
					while (true) {
						int length = r.ReadInt32();
						byte[] body = r.ReadBytes(length);
						if (body.Length < length) break;
						incoming.Enqueue(new Item { kind = Data, from = player, body = body });
					}
				} catch (Exception) {
				}
				incoming.Enqueue(new Item { kind = Closed, from = player });
			});
		}

		internal bool Has(int player) { return peers.ContainsKey(player); }

		internal List<int> Peers() { return new List<int>(peers.Keys); }

		internal void Send(int player, byte[] body)
		{
			TcpClient c;
			if (!peers.TryGetValue(player, out c)) return;
			try {
				byte[] frame = new byte[body.Length + 4];
				BitConverter.GetBytes(body.Length).CopyTo(frame, 0);
				body.CopyTo(frame, 4);
				c.GetStream().Write(frame, 0, frame.Length);
			} catch (Exception) {
				// A peer that went away is reported by its reading thread.
			}
		}

		internal void Drop(int player)
		{
			TcpClient c;
			if (peers.TryGetValue(player, out c)) { peers.Remove(player); c.Close(); }
		}

		internal void Close()
		{
			if (listener != null) listener.Stop();
			foreach (TcpClient c in peers.Values) c.Close();
			peers.Clear();
		}

		static void Start(ThreadStart work)
		{
			Thread t = new Thread(work);
			t.IsBackground = true;
			t.Start();
		}
	}
}
