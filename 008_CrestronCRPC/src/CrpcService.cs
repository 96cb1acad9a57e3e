/*
 * Turns JSON-RPC text from each added server transport into calls on registered objects, found by
 * reflection, and sends each reply back to the client that asked. A request goes from OnReceived
 * to Execute, which parses it, looks up the object and checks both transports' filters. Invoke
 * then subscribes to an event, calls a method, or gets or sets a property, and Arguments binds the
 * params. Send writes the reply or error object. The _sync lock guards the object table, the
 * transport table and the subscription list, which Add, Remove, client close and
 * RegisterEvent/DeregisterEvent all change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Crestron.CRPC.Common;

namespace Crestron.CRPC
{
    /// <summary>
    /// Serves JSON-RPC 2.0 requests that arrive on its server transports. "OBJECT.MEMBER" calls the
    /// CrpcMember method or property of the object registered as OBJECT, when the transport admits
    /// that name. OBJECT.RegisterEvent and DeregisterEvent subscribe the sending client to an
    /// event, which then reaches it as a notification named by the client's handle.
    /// </summary>
    public class CrpcService
    {
        private static readonly CrpcService _instance = new CrpcService();
        /// <summary>
        /// IncludeFields lets public fields of argument, result and event-parameter types be read
        /// and written, not only properties; the same options serve param binding and every
        /// outgoing message.
        /// </summary>
        private static readonly JsonSerializerOptions _json = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Actions added while this thread serves a request; they run once its reply is sent.
        /// </summary>
        [ThreadStatic]
        private static List<Action> _postProcessing;

        /// <summary>
        /// XLock takes this with Monitor, so a thread that already holds it may take it again;
        /// RemoveSubscriptions relies on its callers holding it.
        /// </summary>
        private readonly XLockObject _sync = new XLockObject();
        /// <summary>
        /// Object names match ignoring case, so "Radio.Play" and "radio.Play" reach the same
        /// object; member names are compared exactly in FindMember.
        /// </summary>
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Keeps the exact delegate attached to each transport's ReceivedEvent so Remove can detach
        /// that same instance; the key set also marks which transports are already added.
        /// </summary>
        private readonly Dictionary<IServerTransportLayer, ReceivedEvent> _transports = new Dictionary<IServerTransportLayer, ReceivedEvent>();
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public static CrpcService Instance
        {
            get { return _instance; }
        }

        public string Name { get; private set; }

        public void Initialize(string name)
        {
            Name = name;
        }

        public void Add(IServerTransportLayer transport)
        {
            // The lambda captures the transport so a request knows which server it came through,
            // which the filter check and each subscription's Server need.
            ReceivedEvent received = (client, data) => OnReceived(transport, client, data);
            using (new XLock(_sync))
            {
                // A second Add of the same transport returns here, so its events are never hooked
                // twice.
                if (_transports.ContainsKey(transport))
                    return;
                _transports.Add(transport, received);
            }
            transport.ReceivedEvent += received;
            transport.ClosedEvent += OnClientClosed;
        }

        public void Remove(IServerTransportLayer transport)
        {
            using (new XLock(_sync))
            {
                ReceivedEvent received;
                if (!_transports.TryGetValue(transport, out received))
                    return;
                _transports.Remove(transport);
                transport.ReceivedEvent -= received;
                transport.ClosedEvent -= OnClientClosed;
                // Detaches every subscription made through this transport from its target object's
                // event, so that transport's clients get no further notifications.
                RemoveSubscriptions(s => s.Server == transport);
            }
        }

        public void RegisterObject<T>(string name, T instance) where T : class
        {
            using (new XLock(_sync))
            {
                // Because of the case-insensitive comparer, a name that differs from a registered
                // one only in case also throws here.
                if (_objects.ContainsKey(name))
                    throw new InvalidOperationException(string.Format("An object named {0} is registered already", name));
                _objects.Add(name, instance);
            }
        }

        /// <summary>
        /// A child is reached by its own name, like any other object.
        /// </summary>
        public void RegisterChildObject<T>(string name, string parentName, T instance) where T : class
        {
            RegisterObject(name, instance);
        }

        /// <summary>
        /// Runs action(arg1, arg2) after the reply to the request being served has been sent, or
        /// at once outside a request.
        /// </summary>
        public static void AddPostProcessing(Action<int, int> action, int arg1, int arg2)
        {
            // The field is per thread and is non-null only while OnReceived is serving a request
            // on this thread. Called from inside a request handler, the action is queued; from any
            // other thread, it runs at once.
            if (_postProcessing == null)
                action(arg1, arg2);
            else
                _postProcessing.Add(() => action(arg1, arg2));
        }

        private void OnReceived(IServerTransportLayer server, IClientTransportLayer client, byte[] data)
        {
            // A fresh list for each request; the local copy is needed because the field is cleared
            // in finally before the actions run.
            var postProcessing = _postProcessing = new List<Action>();
            try
            {
                // The bytes are decoded with the client's own encoding. Parse, lookup and call
                // errors come back from Execute as error responses, so those requests are answered
                // too.
                Send(client, Execute(server, client, client.Encoding.GetString(data)));
            }
            finally
            {
                // Cleared before the queued actions run, so any AddPostProcessing call made by one
                // of them runs at once instead of going into a list nobody reads.
                _postProcessing = null;
            }
            // Reached only if Execute and Send returned normally; the queued actions then run in
            // the order they were added.
            foreach (var action in postProcessing)
                action();
        }

        private void OnClientClosed(IClientTransportLayer client)
        {
            using (new XLock(_sync))
                RemoveSubscriptions(s => s.Client == client);
        }

        private JSONRPCResponse Execute(IServerTransportLayer server, IClientTransportLayer client, string text)
        {
            JsonElement request;
            try
            {
                // Clone copies the root out of the document so it stays valid after the document
                // is disposed.
                using (var document = JsonDocument.Parse(text))
                    request = document.RootElement.Clone();
            }
            catch (JsonException e)
            {
                // -32700 is JSON-RPC's parse error; the id is 0 because no id could be read.
                return Error(-32700, e.Message, 0);
            }
            if (request.ValueKind != JsonValueKind.Object)
                return Error(-32700, "A request is a JSON object", 0);

            JsonElement element;
            int id = 0;
            // Only a numeric id that fits an Int32 is kept. "7" as a string, or 3.5, leaves id at
            // 0, because TryGetInt32 sets its out value to 0 when it fails.
            if (request.TryGetProperty("id", out element) && element.ValueKind == JsonValueKind.Number)
                element.TryGetInt32(out id);
            string method = request.TryGetProperty("method", out element) && element.ValueKind == JsonValueKind.String ? element.GetString() : "";
            JsonElement parameters;
            // Absent params leave a default JsonElement (Undefined), which Count treats as zero
            // params.
            request.TryGetProperty("params", out parameters);

            // The last dot splits object from member, so object names may contain dots:
            // "Zone.Radio.Play" gives object "Zone.Radio" and member "Play". With no dot, dot is
            // -1, and "Play" is used as both object name and member name.
            int dot = method.LastIndexOf('.');
            string objectName = dot > 0 ? method.Substring(0, dot) : method;
            object target;
            using (new XLock(_sync))
                _objects.TryGetValue(objectName, out target);
            // An unknown object and one that either transport filters out give the same -32601
            // answer.
            if (target == null || !server.IsInFilter(objectName) || !client.IsInFilter(objectName))
                return Error(-32601, "Object not found: " + objectName, id);

            try
            {
                return new JSONRPCResponse(Invoke(server, client, objectName, target, method.Substring(dot + 1), parameters), null, id);
            }
            catch (CrpcError e)
            {
                return Error(e.Code, e.Message, id);
            }
            catch (TargetInvocationException e)
            {
                // Exceptions thrown inside the invoked method or property arrive wrapped; the
                // inner message is returned under -32000.
                return Error(-32000, e.InnerException.Message, id);
            }
        }

        private object Invoke(IServerTransportLayer server, IClientTransportLayer client, string objectName, object target, string memberName, JsonElement parameters)
        {
            // These two names are handled before any reflection, so they work on every registered
            // object, even one that has a CrpcMember of the same name.
            if (memberName == "RegisterEvent" || memberName == "DeregisterEvent")
            {
                // Expects exactly ev and handle, by position or by name; the reply result is true.
                object[] args = Arguments(parameters, new[] { "ev", "handle" }, new[] { typeof(string), typeof(string) });
                Subscribe(memberName == "RegisterEvent", server, client, objectName, target, (string)args[0], (string)args[1]);
                return true;
            }

            MemberInfo member = FindMember(target, memberName);
            var method = member as MethodInfo;
            if (method != null)
            {
                ParameterInfo[] info = method.GetParameters();
                // Method params are bound by the method's declared parameter names and types, so a
                // by-name request must use those names.
                return method.Invoke(target, Arguments(parameters, info.Select(p => p.Name).ToArray(), info.Select(p => p.ParameterType).ToArray()));
            }
            var property = member as PropertyInfo;
            if (property == null)
                throw new CrpcError(-32601, "Member not found: " + memberName);
            // A property with no params is read. One param writes it, and its result is null. More
            // than one param fails in Arguments with -32602.
            if (Count(parameters) == 0)
                return property.GetValue(target);
            if (!property.CanWrite)
                throw new CrpcError(-32602, memberName + " cannot be set");
            property.SetValue(target, Arguments(parameters, new[] { "value" }, new[] { property.PropertyType })[0]);
            return null;
        }

        private static MemberInfo FindMember(object target, string name)
        {
            // Only public instance members that carry CrpcMemberAttribute can be reached; the
            // attribute's Name, when set, replaces the member's own name, and the first match in
            // GetMembers order wins.
            foreach (MemberInfo member in target.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                var attribute = member.GetCustomAttribute<CrpcMemberAttribute>();
                if (attribute != null && (attribute.Name ?? member.Name) == name)
                    return member;
            }
            return null;
        }

        private static int Count(JsonElement parameters)
        {
            switch (parameters.ValueKind)
            {
                case JsonValueKind.Array: return parameters.GetArrayLength();
                case JsonValueKind.Object: return parameters.EnumerateObject().Count();
                default: return 0;
            }
        }

        /// <summary>
        /// Takes params by position (array) or by name (object); a single value set on a property
        /// may come under any name.
        /// </summary>
        private static object[] Arguments(JsonElement parameters, string[] names, Type[] types)
        {
            // The count must match exactly: a method taking two parameters called with [1] or
            // [1,2,3] gets -32602 "Expected 2 params".
            if (Count(parameters) != names.Length)
                throw new CrpcError(-32602, string.Format("Expected {0} params", names.Length));
            var args = new object[names.Length];
            try
            {
                for (int i = 0; i < names.Length; i++)
                {
                    JsonElement value;
                    // Array params bind by position and ignore names.
                    if (parameters.ValueKind == JsonValueKind.Array)
                        value = parameters[i];
                    else if (!parameters.TryGetProperty(names[i], out value))
                    {
                        if (names.Length != 1)
                            throw new CrpcError(-32602, "Missing param " + names[i]);
                        // Count already equals 1 here, so for a single value the lone property is
                        // taken whatever its key: {"v": 5} sets a property just as {"value": 5}
                        // does.
                        value = parameters.EnumerateObject().First().Value;
                    }
                    args[i] = value.Deserialize(types[i], _json);
                }
            }
            catch (JsonException e)
            {
                // Values that don't deserialize into the target type become invalid-params errors
                // instead of escaping the request.
                throw new CrpcError(-32602, e.Message);
            }
            return args;
        }

        private void Subscribe(bool register, IServerTransportLayer server, IClientTransportLayer client, string objectName, object target, string eventName, string handle)
        {
            using (new XLock(_sync))
            {
                if (!register)
                {
                    // Must match client, object, event and handle exactly; a deregistration that
                    // matches nothing is not an error and still returns true.
                    RemoveSubscriptions(s => s.Client == client && s.ObjectName == objectName && s.EventName == eventName && s.Handle == handle);
                    return;
                }
                // Events are found by the same CrpcMember rule; a member of that name that is not
                // an event counts as not found.
                var eventInfo = FindMember(target, eventName) as EventInfo;
                if (eventInfo == null)
                    throw new CrpcError(-32602, "Event not found: " + eventName);
                var subscription = new Subscription(server, client, objectName, eventName, handle, target, eventInfo);
                // No duplicate check is made, so registering the same handle twice sends each
                // firing twice.
                eventInfo.AddEventHandler(target, subscription.Handler);
                _subscriptions.Add(subscription);
            }
        }

        private void RemoveSubscriptions(Func<Subscription, bool> match)
        {
            // ToList takes a snapshot, so the list can be changed while looping.
            foreach (var subscription in _subscriptions.Where(match).ToList())
            {
                subscription.Event.RemoveEventHandler(subscription.Target, subscription.Handler);
                _subscriptions.Remove(subscription);
            }
        }

        private static JSONRPCResponse Error(int code, string message, int id)
        {
            // The result is null and the error carries code and message, matching the JSON-RPC
            // error shape.
            return new JSONRPCResponse(null, new Dictionary<string, object> { { "code", code }, { "message", message } }, id);
        }

        private static void Send(IClientTransportLayer client, object message)
        {
            byte[] data = client.Encoding.GetBytes(JsonSerializer.Serialize(message, _json));
            try
            {
                client.Send(data);
            }
            catch (Exception)
            {
                // A client that went away loses its subscriptions when its transport closes.
            }
        }

        private class CrpcError : Exception
        {
            /// <summary>
            /// Carried into the error object's code by Execute.
            /// </summary>
            public readonly int Code;

            public CrpcError(int code, string message)
                : base(message)
            {
                Code = code;
            }
        }

        /// <summary>
        /// One client's subscription to one event; its handler sends each firing as a notification.
        /// </summary>
        private class Subscription
        {
            public readonly IServerTransportLayer Server;
            public readonly IClientTransportLayer Client;
            public readonly string ObjectName, EventName, Handle;
            public readonly object Target;
            public readonly EventInfo Event;
            public readonly Delegate Handler;

            public Subscription(IServerTransportLayer server, IClientTransportLayer client, string objectName, string eventName, string handle, object target, EventInfo eventInfo)
            {
                Server = server;
                Client = client;
                ObjectName = objectName;
                EventName = eventName;
                Handle = handle;
                Target = target;
                Event = eventInfo;
                // Fire<T> is closed over the event delegate's first generic argument, so the event
                // type must be a generic delegate, such as EventHandler<TArgs>, whose first
                // argument derives from CrpcEventArgs.
                MethodInfo fire = typeof(Subscription).GetMethod("Fire").MakeGenericMethod(eventInfo.EventHandlerType.GetGenericArguments()[0]);
                // The handler is bound to this instance, which is how each firing knows its client
                // and handle.
                Handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, fire);
            }

            public void Fire<T>(object sender, T args) where T : CrpcEventArgs
            {
                // A notification has no id; its method is the handle the client chose, so the
                // client can route it to its own listener.
                Send(Client, new Dictionary<string, object> { { "jsonrpc", "2.0" }, { "method", Handle }, { "params", args.EventParameters } });
            }
        }
    }
}
