// Stand-in for the phone's devices that the app asks: its location and its network. The phone's
// settings come from PHONE_LOCATION ("lat,lon"; unset, location services are off) and PHONE_NETWORK.
using System;
using System.Globalization;
using System.Linq;

namespace System.Device.Location
{
    public enum GeoPositionAccuracy { Default, High }

    public enum GeoPositionStatus { Ready, Initializing, NoData, Disabled }

    public enum GeoPositionPermission { Unknown, Granted, Denied }

    public class GeoPositionStatusChangedEventArgs : EventArgs
    {
        public GeoPositionStatusChangedEventArgs(GeoPositionStatus status)
        {
            Status = status;
        }

        public GeoPositionStatus Status { get; }
    }

    public class GeoCoordinate
    {
        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class GeoPosition<T>
    {
        public GeoPosition(DateTimeOffset timestamp, T location)
        {
            Timestamp = timestamp;
            Location = location;
        }

        public DateTimeOffset Timestamp { get; }
        public T Location { get; }
    }

    public class GeoCoordinateWatcher
    {
        /// <summary>
        /// The requested accuracy is ignored in this stub, as is MovementThreshold; the SDK watcher
        /// uses both when reporting positions.
        /// </summary>
        public GeoCoordinateWatcher(GeoPositionAccuracy desiredAccuracy)
        {
        }

        public double MovementThreshold { get; set; }
        public GeoPositionPermission Permission { get; private set; }
        public GeoPosition<GeoCoordinate> Position { get; private set; }

        public event EventHandler<GeoPositionStatusChangedEventArgs> StatusChanged;

        // Reports the phone's place when it has one, else that location services are off.
        public void Start()
        {
            string place = Environment.GetEnvironmentVariable("PHONE_LOCATION");
            if (string.IsNullOrEmpty(place))
            {
                Permission = GeoPositionPermission.Denied;
                StatusChanged?.Invoke(this, new GeoPositionStatusChangedEventArgs(GeoPositionStatus.Disabled));
                return;
            }
            double[] at = place.Split(',').Select(part => double.Parse(part, CultureInfo.InvariantCulture)).ToArray();
            Permission = GeoPositionPermission.Granted;
            Position = new GeoPosition<GeoCoordinate>(DateTimeOffset.Now, new GeoCoordinate(at[0], at[1]));
            StatusChanged?.Invoke(this, new GeoPositionStatusChangedEventArgs(GeoPositionStatus.Ready));
        }

        public void Stop()
        {
        }
    }
}

namespace Microsoft.Phone.Net.NetworkInformation
{
    public enum NetworkInterfaceType { None, Ethernet, Wireless80211, MobileBroadbandGsm, MobileBroadbandCdma }

    public class NetworkInterface
    {
        public static NetworkInterfaceType NetworkInterfaceType
        {
            // This stub reads PHONE_NETWORK on every call and gives Wireless80211 when it is
            // unset, unlike the SDK, which reports the device's actual connection.
            get { return Enum.Parse<NetworkInterfaceType>(Environment.GetEnvironmentVariable("PHONE_NETWORK") ?? "Wireless80211"); }
        }
    }
}
