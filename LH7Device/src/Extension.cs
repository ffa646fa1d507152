/*
 * Gives three device mode enums the same helpers: display text looked up in each enum's own
 * resource table by member name, reflection over the attributes on a member, and conversion to and
 * from a 32-bit integer or a byte buffer through a 16-bit value. The three classes differ only in
 * the enum and resource table they use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LH7Device.Properties;

namespace LH7Device
{
  public static class ExtensionOfPortMode
  {
    public static string GetDisplayText(this PortMode source)
    {
      // The member name is the resource key; when GetString finds no entry, the name itself is
      // returned instead, which is the plain number for an undefined value.
      var displayText = Properties.PortMode.ResourceManager.GetString(source.ToString());
      if (string.IsNullOrEmpty(displayText))
      {
        return source.ToString();
      }
      return displayText;
    }
    public static IEnumerable<T> EnumerateCustomAttributes<T>(this PortMode source) where T : Attribute
    {
      // The field is found by the value's member name; an undefined value has no name, so GetField
      // receives null and throws. Only the cast to T waits until the result is enumerated.
      return (from a in typeof(PortMode)
               .GetField(Enum.GetName(typeof(PortMode), source))
               .GetCustomAttributes(typeof(T), false)
              select (T)a);
    }
    /// <summary>PortModeから数値へ変換</summary>
    public static Int32 ToInt32(this PortMode source)
    {
      // Going through UInt16 keeps only the low 16 bits, so the result is between 0 and 65535.
      return (UInt16)source;
    }
    /// <summary>PortModeからバッファへ変換</summary>
    public static Byte[] ToBytes(this PortMode source)
    {
      // Gives two bytes in the machine's byte order, the same order ToPortMode(Byte[]) reads back.
      return BitConverter.GetBytes((UInt16)source);
    }
    /// <summary>数値からPortModeへ変換</summary>
    public static PortMode ToPortMode(this Int32 source)
    {
      // The narrowing is unchecked, so 65537 (0x10001) becomes 1 rather than failing.
      return (PortMode)(UInt16)source;
    }
    /// <summary>バッファからPortModeへ変換</summary>
    public static PortMode ToPortMode(this Byte[] source)
    {
      // Only the first two bytes are read; a buffer shorter than two bytes throws.
      return (PortMode)BitConverter.ToUInt16(source, 0);
    }
  }
  public static class ExtensionOfProtectMode
  {
    public static string GetDisplayText(this ProtectMode source)
    {
      // The same name-keyed lookup and fallback as for PortMode, here against the ProtectMode
      // resources.
      var displayText = Properties.ProtectMode.ResourceManager.GetString(source.ToString());
      if (string.IsNullOrEmpty(displayText))
      {
        return source.ToString();
      }
      return displayText;
    }
    public static IEnumerable<T> EnumerateCustomAttributes<T>(this ProtectMode source) where T : Attribute
    {
      return (from a in typeof(ProtectMode)
               .GetField(Enum.GetName(typeof(ProtectMode), source))
               .GetCustomAttributes(typeof(T), false)
              select (T)a);
    }
    /// <summary>ProtectModeから数値へ変換</summary>
    public static Int32 ToInt32(this ProtectMode source)
    {
      return (UInt16)source;
    }
    /// <summary>ProtectModeからバッファへ変換</summary>
    public static Byte[] ToBytes(this ProtectMode source)
    {
      return BitConverter.GetBytes((UInt16)source);
    }
    /// <summary>数値からProtectModeへ変換</summary>
    public static ProtectMode ToProtectMode(this Int32 source)
    {
      // Values above 65535 wrap the same way as for PortMode.
      return (ProtectMode)(UInt16)source;
    }
    /// <summary>バッファからProtectModeへ変換</summary>
    public static ProtectMode ToProtectMode(this Byte[] source)
    {
      return (ProtectMode)BitConverter.ToUInt16(source, 0);
    }
  }
  public static class ExtensionOfResetMode
  {
    public static string GetDisplayText(this ResetMode source)
    {
      var displayText = Properties.ResetMode.ResourceManager.GetString(source.ToString());
      if (string.IsNullOrEmpty(displayText))
      {
        return source.ToString();
      }
      return displayText;
    }
    public static IEnumerable<T> EnumerateCustomAttributes<T>(this ResetMode source) where T : Attribute
    {
      return (from a in typeof(ResetMode)
               .GetField(Enum.GetName(typeof(ResetMode), source))
               .GetCustomAttributes(typeof(T), false)
              select (T)a);
    }
    /// <summary>ResetModeから数値へ変換</summary>
    public static Int32 ToInt32(this ResetMode source)
    {
      return (UInt16)source;
    }
    /// <summary>ResetModeからバッファへ変換</summary>
    public static Byte[] ToBytes(this ResetMode source)
    {
      return BitConverter.GetBytes((UInt16)source);
    }
    /// <summary>数値からResetModeへ変換</summary>
    public static ResetMode ToResetMode(this Int32 source)
    {
      return (ResetMode)(UInt16)source;
    }
    /// <summary>バッファからResetModeへ変換</summary>
    public static ResetMode ToResetMode(this Byte[] source)
    {
      // The byte order must match the one ToBytes wrote, so buffers from another machine order
      // decode to a different mode.
      return (ResetMode)BitConverter.ToUInt16(source, 0);
    }
  }
}
