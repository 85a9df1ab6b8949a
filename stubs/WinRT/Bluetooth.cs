// Stand-in for the Windows Runtime Bluetooth LE API that Ble.cs calls (Windows.Devices.Bluetooth,
// Windows.Storage.Streams and byte[].AsBuffer). No registry serves that API for net48, and this
// machine has no Bluetooth radio: the watcher reports no advertisement and no device is found, so
// Ble's own open runs into its own time-out. On Windows the real Windows SDK contracts replace
// this assembly. Async members return Task, which the callers await as they await WinRT operations.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Length { get; set; }
    }

    /// <summary>A buffer over a byte array.</summary>
    public class ArrayBuffer : IBuffer
    {
        internal readonly byte[] Data;
        public ArrayBuffer(byte[] data) { Data = data; Length = (uint)data.Length; }
        public uint Length { get; set; }
    }

    public class DataReader
    {
        private readonly ArrayBuffer m_buffer;
        private int m_position;

        private DataReader(IBuffer buffer) { m_buffer = (ArrayBuffer)buffer; }

        public static DataReader FromBuffer(IBuffer buffer) => new DataReader(buffer);

        public void ReadBytes(byte[] value)
        {
            if (m_position + value.Length > m_buffer.Length) throw new ArgumentOutOfRangeException(nameof(value));
            Array.Copy(m_buffer.Data, m_position, value, 0, value.Length);
            m_position += value.Length;
        }
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public static class WindowsRuntimeBufferExtensions
    {
        public static global::Windows.Storage.Streams.IBuffer AsBuffer(this byte[] source) =>
            new global::Windows.Storage.Streams.ArrayBuffer(source);
    }
}

namespace Windows.Devices.Bluetooth
{
    using Windows.Devices.Bluetooth.GenericAttributeProfile;

    public enum BluetoothConnectionStatus { Disconnected, Connected }

    public class BluetoothLEDevice : IDisposable
    {
        private BluetoothLEDevice() { }

        public string Name { get; private set; }
        public ulong BluetoothAddress { get; private set; }
        public BluetoothConnectionStatus ConnectionStatus => BluetoothConnectionStatus.Disconnected;

        /// <summary>No radio here: no device answers at any address, as WinRT reports with null.</summary>
        public static Task<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress) =>
            Task.FromResult<BluetoothLEDevice>(null);

        public Task<GattDeviceServicesResult> GetGattServicesForUuidAsync(Guid serviceUuid) =>
            Task.FromResult(new GattDeviceServicesResult(new GattDeviceService[0]));

        public void Dispose() { }
    }
}

namespace Windows.Devices.Bluetooth.Advertisement
{
    using Windows.Foundation;

    public enum BluetoothLEScanningMode { Passive, Active }

    public class BluetoothLEAdvertisement
    {
        public IList<Guid> ServiceUuids { get; } = new List<Guid>();
    }

    public class BluetoothLEAdvertisementReceivedEventArgs
    {
        public BluetoothLEAdvertisement Advertisement { get; } = new BluetoothLEAdvertisement();
        public ulong BluetoothAddress { get; set; }
    }

    public class BluetoothLEAdvertisementWatcher
    {
        public BluetoothLEScanningMode ScanningMode { get; set; }
        /// <summary>Raised for each advertisement heard; with no radio here, never.</summary>
        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;

        public void Start() { }
        public void Stop() { }
    }
}

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    using Windows.Foundation;
    using Windows.Storage.Streams;

    public enum GattCommunicationStatus { Success, Unreachable }
    public enum GattClientCharacteristicConfigurationDescriptorValue { None, Notify, Indicate }

    public class GattWriteResult
    {
        public GattCommunicationStatus Status { get; set; }
    }

    public class GattDeviceServicesResult
    {
        public GattDeviceServicesResult(IReadOnlyList<GattDeviceService> services) { Services = services; }
        public IReadOnlyList<GattDeviceService> Services { get; }
    }

    public class GattCharacteristicsResult
    {
        public GattCharacteristicsResult(IReadOnlyList<GattCharacteristic> characteristics) { Characteristics = characteristics; }
        public IReadOnlyList<GattCharacteristic> Characteristics { get; }
    }

    public class GattDeviceService : IDisposable
    {
        public Guid Uuid { get; set; }

        public Task<GattCharacteristicsResult> GetCharacteristicsForUuidAsync(Guid characteristicUuid) =>
            Task.FromResult(new GattCharacteristicsResult(new GattCharacteristic[0]));

        public void Dispose() { }
    }

    public class GattValueChangedEventArgs
    {
        public IBuffer CharacteristicValue { get; }
    }

    public class GattCharacteristic
    {
        public GattDeviceService Service { get; set; }

        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        /// <summary>Unreachable: no device is connected here.</summary>
        public Task<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(
            GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue) =>
            Task.FromResult(GattCommunicationStatus.Unreachable);

        public Task<GattWriteResult> WriteValueWithResultAsync(IBuffer value) =>
            Task.FromResult(new GattWriteResult { Status = GattCommunicationStatus.Unreachable });
    }
}
