/*
 * Serves CRPC over string joins, acting as both the server transport and its only client.
 * CrpcService hooks ReceivedEvent. OnJoinData collects incoming text into newline-ended messages
 * and raises that event, and Send splits each reply into Sendback pieces. Initialize must run
 * first, because Send uses its piece size and OnJoinData its logger. The filter holds lowercased
 * object names, and an empty filter admits every name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Crestron.CRPC.Common;
using Crestron.SimplSharp;

namespace Crestron.CRPC
{
    /// <summary>
    /// CRPC over join strings. It is its own single client, always connected. A message goes out
    /// through Sendback in pieces of at most the size given to Initialize, the last piece ending in
    /// "\n"; what comes in through OnJoinData is collected and each complete line is one message.
    /// </summary>
    public class JoinTransportServerBase : IServerTransportLayer, IClientTransportLayer
    {
        /// <summary>
        /// Holds the text after the last newline between calls, until the rest of that message
        /// arrives.
        /// </summary>
        private readonly StringBuilder _incoming = new StringBuilder();
        /// <summary>
        /// Serializes Send so the pieces of two messages never interleave on Sendback.
        /// </summary>
        private readonly object _syncSend = new object();
        private readonly List<string> _filter = new List<string>();
        private readonly XLockObject _syncFilter = new XLockObject();
        private readonly Dictionary<string, string> _connectionParameters = new Dictionary<string, string>();
        private int _pieceSize;
        private ILogger _logger;

        public simplsharpstringcallback Sendback { get; set; }

        public void Initialize(int pieceSize, ILogger logger)
        {
            _pieceSize = pieceSize;
            _logger = logger;
        }

        public string Type
        {
            get { return "join/json-rpc"; }
        }

        public Dictionary<string, string> ConnectionParameters
        {
            get { return _connectionParameters; }
        }

        public Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }

        public event Action<IClientTransportLayer> AcceptedEvent;
        public event Action<IClientTransportLayer> ConnectedEvent;
        public event Action<IClientTransportLayer> ClosedEvent;
        public event ReceivedEvent ReceivedEvent;

        public IEnumerable<IClientTransportLayer> Clients
        {
            // The transport is its own client, so this sequence has exactly one element.
            get { yield return this; }
        }

        public IConnectionInfo Server
        {
            get { return this; }
        }

        public bool IsConnected
        {
            get { return true; }
        }

        public IEnumerable<string> Filter
        {
            get
            {
                // Returns a copy so callers can enumerate outside the lock.
                using (new XLock(_syncFilter))
                    return _filter.ToArray();
            }
        }

        public bool IsInFilter(string name)
        {
            using (new XLock(_syncFilter))
                return _filter.Count == 0 || FilterContains(name);
        }

        public bool FilterContains(string name)
        {
            using (new XLock(_syncFilter))
                return _filter.Contains(name.ToLower());
        }

        public void AddFilter(string name)
        {
            using (new XLock(_syncFilter))
            {
                if (!_filter.Contains(name.ToLower()))
                    _filter.Add(name.ToLower());
            }
        }

        public void RemoveFilter(string name)
        {
            using (new XLock(_syncFilter))
                _filter.Remove(name.ToLower());
        }

        public void OnJoinData(string data)
        {
            var messages = new List<string>();
            lock (_incoming)
            {
                _incoming.Append(data);
                string text = _incoming.ToString();
                int end;
                // Example: with "ab" buffered, data "c\nde\n f" yields the messages "abc" and "de"
                // and keeps " f".
                while ((end = text.IndexOf('\n')) >= 0)
                {
                    messages.Add(text.Substring(0, end));
                    text = text.Substring(end + 1);
                }
                _incoming.Clear().Append(text);
            }
            // Messages are dispatched after the lock is released, so a handler that takes time
            // does not block other threads appending join data.
            foreach (string message in messages)
            {
                if (_logger != null)
                    _logger.WriteLine(LogLevel.Debug, "Join transport received " + message);
                var received = ReceivedEvent;
                if (received != null)
                    received(this, Encoding.GetBytes(message));
            }
        }

        public void Send(byte[] data)
        {
            // The newline appended here is what ends the message for the receiver.
            string text = Encoding.GetString(data) + "\n";
            lock (_syncSend)
            {
                // Example: piece size 10 and a 23-character text send pieces of 10, 10 and 3
                // characters.
                for (int i = 0; i < text.Length; i += _pieceSize)
                    Sendback(text.Substring(i, Math.Min(_pieceSize, text.Length - i)));
            }
        }
    }
}
