using System.Collections.Generic;
using Crestron.SimplSharp;

namespace Crestron.SatelliteRadioComInterface
{
    /// <summary>
    /// The guide engine's side of the link between a satellite guide engine and the panel modules
    /// of the same program, found by equipment id.
    /// </summary>
    public class SiriusXMHWInterface
    {
        public delegate SimplSharpString DelegateFnString(SimplSharpString request);

        internal static readonly Dictionary<int, SiriusXMHWInterface> Registry = new Dictionary<int, SiriusXMHWInterface>();

        internal readonly List<SiriusXMUIInterface> Connected = new List<SiriusXMUIInterface>();

        /// <summary>
        /// Answers one guide request of a connected panel module.
        /// </summary>
        public DelegateFnString GuideRequestSplus { get; set; }

        /// <summary>
        /// Returns 1 when this engine now serves equipId, 0 for an id of 0 or one already taken.
        /// </summary>
        public int Register(int equipId)
        {
            lock (Registry)
            {
                if (equipId == 0 || Registry.ContainsKey(equipId))
                    return 0;
                Registry.Add(equipId, this);
                return 1;
            }
        }

        /// <summary>
        /// Goes to every panel module connected to this engine.
        /// </summary>
        public void SendGlobalUpdate(SimplSharpString update)
        {
            foreach (var ui in Panels(false))
                ui.Respond(update);
        }

        /// <summary>
        /// Goes to the connected panel modules that listen for preset updates.
        /// </summary>
        public void SendPresetUpdateEvent(SimplSharpString update)
        {
            foreach (var ui in Panels(true))
                ui.Respond(update);
        }

        private List<SiriusXMUIInterface> Panels(bool presetListenersOnly)
        {
            lock (Registry)
                return Connected.FindAll(ui => !presetListenersOnly || ui.ListensForPresets);
        }
    }

    /// <summary>
    /// A panel module's side of the link: it connects to the engine that registered an equipment
    /// id, sends it guide requests and gets the answers and updates through GuideResponseSplus.
    /// </summary>
    public class SiriusXMUIInterface
    {
        public delegate void DelegateFnString(SimplSharpString response);

        private SiriusXMHWInterface _engine;

        public DelegateFnString GuideResponseSplus { get; set; }

        private int _moduleId;

        internal bool ListensForPresets { get; private set; }

        public void Register(int moduleId)
        {
            _moduleId = moduleId;
        }

        /// <summary>
        /// Returns 1 when an engine has registered equipId, else 0.
        /// </summary>
        public int Connect(int equipId)
        {
            lock (SiriusXMHWInterface.Registry)
            {
                if (_engine != null)
                    _engine.Connected.Remove(this);
                if (!SiriusXMHWInterface.Registry.TryGetValue(equipId, out _engine))
                    return 0;
                _engine.Connected.Add(this);
                return 1;
            }
        }

        /// <summary>
        /// Hands the request to the engine and its answer to GuideResponseSplus.
        /// </summary>
        public void SendGuideRequest(string request)
        {
            SiriusXMHWInterface engine = _engine;
            if (engine == null || engine.GuideRequestSplus == null)
                return;
            Respond(engine.GuideRequestSplus(new SimplSharpString(request)));
        }

        public void AddPresetUpdateListener()
        {
            ListensForPresets = true;
        }

        public void RemovePresetUpdateListener()
        {
            ListensForPresets = false;
        }

        internal void Respond(SimplSharpString response)
        {
            var respond = GuideResponseSplus;
            if (response != null && respond != null)
                respond(response);
        }
    }
}
