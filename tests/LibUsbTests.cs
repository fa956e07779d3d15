/*
 * Runs a full LibUsb session, from init through a bulk ping/pong exchange to teardown, against a
 * device that answers ping with pong, and checks an error code's name lookup.
 */
#:package xunit.v3@3.2.2
#:project ../src/Core.csproj
using System.Runtime.InteropServices;
using Xunit;

namespace Core.Usb.Tests;

public class LibUsbTests
{
    [Fact]
    public void ExchangesWithDevice()
    {
        Assert.Equal(0, LibUsb.Init(out var context));
        // A product id with no matching device must give a zero handle rather than throw.
        Assert.Equal(0, LibUsb.OpenDeviceWithVidPid(context, 0x1234, 0x9999));
        var handle = LibUsb.OpenDeviceWithVidPid(context, 0x1234, 0x5678);
        Assert.NotEqual(0, handle);
        Assert.Equal(0, LibUsb.ClaimInterface(handle, 0));
        var data = "ping"u8.ToArray();
        Assert.Equal(0, LibUsb.BulkTransfer(handle, 0x02, ref data[0], data.Length, out var sent, 1000));
        Assert.Equal(4, sent);
        // Endpoint 0x81 has the USB IN direction bit set, so the reply overwrites the same buffer
        // and only its first received bytes are compared.
        Assert.Equal(0, LibUsb.BulkTransfer(handle, 0x81, ref data[0], data.Length, out var received, 1000));
        Assert.Equal("pong"u8.ToArray(), data[..received]);
        Assert.Equal(0, LibUsb.ReleaseInterface(handle, 0));
        LibUsb.Close(handle);
        LibUsb.Exit(context);
    }

    [Fact]
    public void NamesError() =>
        Assert.Equal("LIBUSB_ERROR_TIMEOUT", Marshal.PtrToStringAnsi(LibUsb.LibUsbErrorName(-7)));
}
