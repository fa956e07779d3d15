/*
 * P/Invoke bindings to native libusb for starting a context, opening a device by vendor and
 * product ID, claiming an interface, running bulk transfers and naming error codes.
 */
using System.Runtime.InteropServices;

namespace Core.Usb;

public static class LibUsb
{
    [DllImport("libusb", EntryPoint = "libusb_init")]
    internal static extern int Init(out nint context);

    [DllImport("libusb", EntryPoint = "libusb_exit")]
    internal static extern void Exit(nint context);

    /// <summary>
    /// A zero handle means the device was not opened.
    /// </summary>
    [DllImport("libusb", EntryPoint = "libusb_open_device_with_vid_pid")]
    internal static extern nint OpenDeviceWithVidPid(nint context, ushort vendorId, ushort productId);

    [DllImport("libusb", EntryPoint = "libusb_close")]
    internal static extern void Close(nint handle);

    [DllImport("libusb", EntryPoint = "libusb_claim_interface")]
    internal static extern int ClaimInterface(nint handle, int interfaceNumber);

    [DllImport("libusb", EntryPoint = "libusb_release_interface")]
    internal static extern int ReleaseInterface(nint handle, int interfaceNumber);

    /// <summary>
    /// Passing the first byte by ref hands native code the buffer start; transferred reports bytes
    /// actually moved.
    /// </summary>
    [DllImport("libusb", EntryPoint = "libusb_bulk_transfer")]
    internal static extern int BulkTransfer(nint handle, byte endpoint, ref byte data, int length, out int transferred, int timeout);

    /// <summary>
    /// Returns a native string pointer that callers must marshal themselves.
    /// </summary>
    [DllImport("libusb", EntryPoint = "libusb_error_name")]
    internal static extern nint LibUsbErrorName(int errorCode);
}
