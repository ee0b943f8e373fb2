/*
 * Holds a simple label-and-value record and the list of per-display setting names with their
 * default values, all as strings that callers convert as needed. The DisplayVar key names are the
 * same as the attribute names on DisplayConfigElement, so a DisplayVar entry's Key can be used to
 * look up the matching stored value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Numerics;

namespace BrasaToCommon
{
/// <summary>
/// A label text and its value text, both settable and both null until assigned.
/// </summary>
public class ValuePairs
{
    public string LabelName { get; set; }
    public string LabelVal { get; set; }

    public ValuePairs()
    {
    }
}

    /// <summary>
/// display item variables - name as string, value as string to be converted as needed
/// </summary>
public static class DisplayVar
{
    /// <summary>
    /// Key is the attribute name and Value the default; an empty Value means there is no default.
    /// </summary>
    public static KeyValuePair<String, string> DisplayID = new KeyValuePair<string, string>("DisplayID", "");
    public static KeyValuePair<String, string> CalibrationDate = new KeyValuePair<string, string>("CalibrationDate", "");
    public static KeyValuePair<String, string> AdaptorID = new KeyValuePair<string, string>("AdaptorID", "");

    public static KeyValuePair<String, string> AdapterBitsPerPixel = new KeyValuePair<string, string>("AdapterBitsPerPixel", "10");
    public static KeyValuePair<String, string> AdaptorString = new KeyValuePair<string, string>("AdaptorString", "");
    public static KeyValuePair<String, string> DeviceName = new KeyValuePair<string, string>("DeviceName", "");
    public static KeyValuePair<String, string> DisplayString = new KeyValuePair<string, string>("DisplayString", "");

    //updating gamma screen info
    public static KeyValuePair<String, string> GammaRAMPblue = new KeyValuePair<string, string>("GammaRAMPblue", "");
    public static KeyValuePair<String, string> GammaRAMPgreen = new KeyValuePair<string, string>("GammaRAMPgreen", "");
    public static KeyValuePair<String, string> GammaRAMPred = new KeyValuePair<string, string>("GammaRAMPred", "");
    //updating luminance check
    public static KeyValuePair<String, string> PhotometerCalType = new KeyValuePair<string, string>("PhotometerCalType", "__Generic CMF__");
    public static KeyValuePair<String, string> Lamb = new KeyValuePair<string, string>("Lamb", "0.2");
    public static KeyValuePair<String, string> Lmax = new KeyValuePair<string, string>("Lmax", "");
    public static KeyValuePair<String, string> Lmin = new KeyValuePair<string, string>("Lmin", "1.0");
    /// <summary>
    /// These two share their names and defaults with the ConfigConstants entries of the same names.
    /// </summary>
    public static KeyValuePair<String, string> Uniformity = new KeyValuePair<string, string>("Uniformity", "30");
    public static KeyValuePair<String, string> DisplayIlluminance = new KeyValuePair<string, string>("DisplayIlluminance", "75");
    }
}
