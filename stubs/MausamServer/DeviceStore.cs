// Stand-in for the weather API server: the devices, their push tokens and favourite stations, kept in memory while it runs.
using System.Collections.Generic;
using System.Linq;

namespace MausamServer
{
    /// <summary>Devices by device id, each with its push token and favourite station ids in the order added.</summary>
    public class DeviceStore
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, Device> _devices = new Dictionary<string, Device>();

        private class Device
        {
            public string Token;
            public readonly List<int> Favourites = new List<int>();
        }

        public void AddDevice(string deviceId)
        {
            lock (_lock)
            {
                Get(deviceId);
            }
        }

        /// <summary>True once the device was added or sent a token.</summary>
        public bool Knows(string deviceId)
        {
            lock (_lock)
            {
                return _devices.ContainsKey(deviceId);
            }
        }

        public void SetToken(string deviceId, string token)
        {
            lock (_lock)
            {
                Get(deviceId).Token = token;
            }
        }

        /// <summary>The device's push token, or null.</summary>
        public string Token(string deviceId)
        {
            lock (_lock)
            {
                return _devices.TryGetValue(deviceId, out var device) ? device.Token : null;
            }
        }

        /// <summary>Adds a favourite; false when it was already there (it is kept once).</summary>
        public bool AddFavourite(string deviceId, int stationId)
        {
            lock (_lock)
            {
                var favourites = Get(deviceId).Favourites;
                if (favourites.Contains(stationId))
                {
                    return false;
                }
                favourites.Add(stationId);
                return true;
            }
        }

        /// <summary>Removes a favourite; false when the device does not have it.</summary>
        public bool RemoveFavourite(string deviceId, int stationId)
        {
            lock (_lock)
            {
                return _devices.TryGetValue(deviceId, out var device) && device.Favourites.Remove(stationId);
            }
        }

        public List<int> Favourites(string deviceId)
        {
            lock (_lock)
            {
                return _devices.TryGetValue(deviceId, out var device) ? device.Favourites.ToList() : new List<int>();
            }
        }

        private Device Get(string deviceId)
        {
            if (!_devices.TryGetValue(deviceId, out var device))
            {
                _devices[deviceId] = device = new Device();
            }
            return device;
        }
    }
}
