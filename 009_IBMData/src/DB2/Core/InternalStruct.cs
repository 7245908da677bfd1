/*
 * Parses comma-separated strings into public value structs; InternalStruct3 and InternalStruct4
 * first split on semicolons, giving one array element per entry. Fields are read by position. An
 * empty field keeps its default (false, 0 or null), and bool.Parse or int.Parse throws
 * FormatException on bad text. A string with fewer fields than a struct reads throws
 * IndexOutOfRangeException, and extra fields are ignored.
 */
using System;


namespace IBM.Data.DB2

{
  public struct InternalStruct1
  {
    public bool enableWLB;
    public int maxTransports;
    public int maxTransportIdleTime;
    public int maxTransportWaitTime;
    public int maxRefreshInterval;

    /// <summary>
    /// Example: "true,,30,,5" gives enableWLB true, maxTransports 0, maxTransportIdleTime 30,
    /// maxTransportWaitTime 0 and maxRefreshInterval 5.
    /// </summary>
    public static InternalStruct1 Parse(String value)
    {
      String[] sStructs = value.Split(',');
      InternalStruct1 out1 = new InternalStruct1();
      if (sStructs[0].Length > 0)
      {
        out1.enableWLB = bool.Parse(sStructs[0]);
      }
      if (sStructs[1].Length > 0)
      {
        out1.maxTransports = int.Parse(sStructs[1]);
      }
      if (sStructs[2].Length > 0)
      {
        out1.maxTransportIdleTime = int.Parse(sStructs[2]);
      }
      if (sStructs[3].Length > 0)
      {
        out1.maxTransportWaitTime = int.Parse(sStructs[3]);
      }
      if (sStructs[4].Length > 0)
      {
        out1.maxRefreshInterval = int.Parse(sStructs[4]);
      }
      return out1;
    }
  }

  public struct InternalStruct2
  {
    public bool enableACR;
    public bool enableSeamlessACR;
    public int maxAcrRetries;
    public int acrRetryInterval;

    /// <summary>
    /// Example: "true,,3," splits into four parts, giving enableACR true, enableSeamlessACR false,
    /// maxAcrRetries 3 and acrRetryInterval 0.
    /// </summary>
    public static InternalStruct2 Parse(String value)
    {
      String[] sStructs = value.Split(',');
      InternalStruct2 out2 = new InternalStruct2();
      if (sStructs[0].Length > 0)
      {
        out2.enableACR = bool.Parse(sStructs[0]);
      }
      if (sStructs[1].Length > 0)
      {
        out2.enableSeamlessACR = bool.Parse(sStructs[1]);
      }
      if (sStructs[2].Length > 0)
      {
        out2.maxAcrRetries = int.Parse(sStructs[2]);
      }
      if (sStructs[3].Length > 0)
      {
        out2.acrRetryInterval = int.Parse(sStructs[3]);
      }
      return out2;
    }
  }

  public struct InternalStruct3
  {
    public String ipAddress;
    public int port;
    public int weight;


    public static InternalStruct3[] Parse(String value)
    {
      String[] sServerStructs = value.Split(';');
      // The array has one slot per segment, blank ones included, so "host,50000,3;" gives two
      // elements, with the second left at its defaults.
      InternalStruct3[] out3 = new InternalStruct3[sServerStructs.Length];
      for (int i = 0; i < sServerStructs.Length; i++)
      {
        // Only the blank check trims, so ipAddress is stored exactly as written, spaces included.
        if (sServerStructs[i].Trim().Length < 1) continue;

        String[] sStructs = sServerStructs[i].Split(',');

        if (sStructs[0].Length > 0)
        {
          out3[i].ipAddress = sStructs[0];
        }
        if (sStructs[1].Length > 0)
        {
          out3[i].port = int.Parse(sStructs[1]);
        }
        if (sStructs[2].Length > 0)
        {
          out3[i].weight = int.Parse(sStructs[2]);
        }
      }
      return out3;
    }
  }

  public struct InternalStruct4
  {

    public String ipAddress;
    public int port;
    public int totalOpenTransports;
    public int totalFreeTransports;

    public static InternalStruct4[] Parse(String value)
    {
      String[] sServerStructs = value.Split(';');
      // Uses the same layout as InternalStruct3.Parse, with four fields per entry.
      InternalStruct4[] out4 = new InternalStruct4[sServerStructs.Length];

      for (int i = 0; i < sServerStructs.Length; i++)
      {
        if (sServerStructs[i].Trim().Length < 1) continue;

        String[] sStructs = sServerStructs[i].Split(',');

        if (sStructs[0].Length > 0)
        {
          out4[i].ipAddress = sStructs[0];
        }
        if (sStructs[1].Length > 0)
        {
          out4[i].port = int.Parse(sStructs[1]);
        }
        if (sStructs[2].Length > 0)
        {
          out4[i].totalOpenTransports = int.Parse(sStructs[2]);
        }
        if (sStructs[3].Length > 0)
        {
          out4[i].totalFreeTransports = int.Parse(sStructs[3]);
        }
      }
      return out4;
    }
  }

  public struct InternalStruct5
  {

    public String ipAddress;
    public int port;
    public int id;
    public int heavyReuseCount;
    public int mediumReuseCount;
    public int lightReuseCount;

    public static InternalStruct5 Parse(String value)
    {
        // Reads a single entry of six positional fields; no semicolon splitting is done here.
        String[] sStructs = value.Split(',');

        InternalStruct5 out5 = new InternalStruct5();

        if (sStructs[0].Length > 0)
        {
          out5.ipAddress = sStructs[0];
        }
        if (sStructs[1].Length > 0)
        {
          out5.port = int.Parse(sStructs[1]);
        }
        if (sStructs[2].Length > 0)
        {
          out5.id = int.Parse(sStructs[2]);
        }
        if (sStructs[3].Length > 0)
        {
          out5.heavyReuseCount = int.Parse(sStructs[3]);
        }
        if (sStructs[4].Length > 0)
        {
          out5.mediumReuseCount = int.Parse(sStructs[4]);
        }
        if (sStructs[5].Length > 0)
        {
          out5.lightReuseCount = int.Parse(sStructs[5]);
        }
      return out5;
    }
  }
}
