/*
 * Declares the contracts of the RPC system. These cover transport layers that accept clients and
 * deliver raw bytes, commands that answer with a JSONRPCResponse, and registered objects described
 * by reflected members. They also cover directories that hold and look up those objects, an event
 * hub that links client transports to object events, and hooks for logging and parameter casts.
 * Server and client transports share IConnectionInfo and the same four filter members.
 * ICrpcService combines a directory with its server transports and can connect out through a
 * client transport, which gives back an ICrpcClientService.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Crestron.CRPC.Common
{
    public interface IConnectionInfo
    {
        string Type { get; }

        Dictionary<string, string> ConnectionParameters { get; }
    }

    /// <summary>
    /// AcceptedEvent and ClosedEvent pass the IClientTransportLayer of each client. ReceivedEvent
    /// passes that client together with the bytes it sent, so a handler gets the client object
    /// whose Send it can call.
    /// </summary>
    public interface IServerTransportLayer : IConnectionInfo
    {
        Encoding Encoding { get; }

        event Action<IClientTransportLayer> AcceptedEvent;

        event Action<IClientTransportLayer> ClosedEvent;

        event ReceivedEvent ReceivedEvent;

        IEnumerable<IClientTransportLayer> Clients { get; }

        IEnumerable<string> Filter { get; }

        bool IsInFilter(string name);

        bool FilterContains(string name);

        void AddFilter(string name);

        void RemoveFilter(string name);

    }

    /// <summary>
    /// Server exposes only IConnectionInfo, not a server transport. Send takes bytes that are
    /// already encoded.
    /// </summary>
    public interface IClientTransportLayer : IConnectionInfo
    {
        IConnectionInfo Server { get; }

        Encoding Encoding { get; }

        event Action<IClientTransportLayer> ConnectedEvent;

        event Action<IClientTransportLayer> ClosedEvent;

        bool IsConnected { get; }

        event ReceivedEvent ReceivedEvent;

        void Send(Byte[] data);

        IEnumerable<string> Filter { get; }

        bool IsInFilter(string name);

        bool FilterContains(string name);

        void AddFilter(string name);

        void RemoveFilter(string name);

    }

    public enum Access
    {
        Public,
        Private
    }         //show the access level of the methods and properties

    //simple json rpc 2.0 command interface
    public interface ICrpcCommand
    {
        string Method { get; }

        void CheckParameters();

        JSONRPCResponse Execute();
    }

    /// <summary>
    /// Describes one registered object: its Instance plus reflected Methods, Events and Properties
    /// keyed by string. CastableParameters is also keyed by string and holds cast collections.
    /// </summary>
    public interface ICrpcObject
    {
        string Name { get; }

        string Version { get; }

        Guid Id { get; }

        bool IsSystemObject { get; }

        object Instance { get; }

        IEnumerable<string> Interfaces { get; }

        IEnumerable<string> Categories { get; }

        Dictionary<string, IParameterCastCollection> CastableParameters { get; }

        Dictionary<string, MethodInfo> Methods { get; }

        Dictionary<string, EventInfo> Events { get; }

        Dictionary<string, PropertyInfo> Properties { get; }

        IEnumerable<string> Children { get; }

        bool AddChild(string childName);

    }

    /// <summary>
    /// Objects are registered and removed by name, or removed by instance through
    /// Unregister&lt;T&gt;. The generic members require T to be a reference type. RegisterEvent and
    /// DeregisterEvent identify a subscription by object name, client transport, event name and
    /// handle.
    /// </summary>
    public interface ICrpcDirectory : IDisposable
    {
        string Version { get; }

        string Name { get; }

        Guid Id { get; }

        Int32 MaxPacketSize { get; }

        IEnumerable<Encoding> Encodings { get; }

        ICrpcEvents Events { get; }

        IEnumerable<IConnectionInfo> AlternateConnections { get; }

        IEnumerable<ICrpcObject> Objects { get; }

        int ObjectCount { get; }

        ICrpcObject GetProxy(string name);

        T GetObject<T>(string name) where T : class;

        IEnumerable<T> GetObjects<T>() where T : class;

        void RegisterObject<T>(string name, T instance) where T : class;

        /// <summary>
        /// Takes the parent by name, just as ICrpcObject.AddChild takes a child by name.
        /// </summary>
        void RegisterChildObject<T>(string name, string parentName, T instance) where T : class;

        void Unregister(string name);

        void Unregister<T>(T instance) where T : class;

        void RegisterEvent(string objectName, IClientTransportLayer transport, string eventName, string handle);

        void DeregisterEvent(string objectName, IClientTransportLayer transport, string eventName, string handle);
    }


    /// <summary>
    /// RegisterEvent receives the reflected EventInfo, the owning object and the argument type, in
    /// addition to the transport, event name and handle. The UnregisterEvent overloads take a
    /// server transport, a client transport, an object, or the full subscription key.
    /// </summary>
    public interface ICrpcEvents
    {
        void RegisterEvent(IClientTransportLayer transport, string eventName, string handle, EventInfo ei, ICrpcObject crpcObj, Type paramType);

        void UnregisterEvent(IServerTransportLayer serverTrans);

        void UnregisterEvent(IClientTransportLayer transport, string eventName, string handle, ICrpcObject obj);

        void UnregisterEvent(IClientTransportLayer clientTrans);

        void UnregisterEvent(ICrpcObject obj);

        /// <summary>
        /// T is constrained to CrpcEventArgs, so every raised event carries its data in
        /// EventParameters.
        /// </summary>
        void RaiseEvent<T>(object sender, T e) where T : CrpcEventArgs;


    }

    /// <summary>
    /// Connect takes a client transport and returns an ICrpcClientService, whose Transport is typed
    /// as a server transport. WriteToLog takes a level, a message and params arguments.
    /// </summary>
    public interface ICrpcService : ICrpcDirectory, IDisposable
    {
        IEnumerable<IServerTransportLayer> ServerTransports { get; }

        ICrpcClientService Connect(IClientTransportLayer transport);

        void Add(IServerTransportLayer transport);

        void Remove(IServerTransportLayer transport);

        void AddClient(ICrpcDirectory client);

        void WriteToLog(LogLevel level, string msg, params object[] args);
    }

    public interface ICrpcClientService : ICrpcDirectory, IDisposable
    {
        IServerTransportLayer Transport { get; }

    }


    public interface ILogger
    {
        void WriteLine(LogLevel level, string message);
    }

    /// <summary>
    /// Values run from Off = 0 to Notice = 7. Reordering the members changes their numeric values.
    /// </summary>
    public enum LogLevel { Off, Error, Warning, Info, Verbose, Debug, Trace, Notice }

    /// <summary>
    /// Each caster gives both a parameter name and a position. PerformCast takes and returns
    /// object, so the target type is left to the implementation.
    /// </summary>
    public interface IParameterCaster
    {
        string ParameterName { get; }

        int ParameterIndex { get; }

        object PerformCast(object src);
    }

    /// <summary>
    /// PerformCasts returns void and takes the parameter dictionary, so its effect can only show
    /// through that dictionary or other state. IsCastNecessary is a separate flag a caller can read
    /// before calling it.
    /// </summary>
    public interface IParameterCastCollection
    {
        IEnumerable<IParameterCaster> ParameterCasters { get; }

        bool IsCastNecessary { get; }

        void PerformCasts(Dictionary<string, object> paramDictionary);
    }
}
