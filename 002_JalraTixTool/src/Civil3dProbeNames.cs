/*
 * Lists alternative member names for station-range settings: automatic-range flags, mode
 * properties, start/end property pairs, setter methods and one label type name. Each list is a
 * plain array whose entries come in declaration order.
 */
using System;

namespace JalraTix.Tool
{
    internal static class Civil3dProbeNames
    {
        internal static readonly string[] StationRangeAutoFlags =
        {
            "AutomaticStationRangeExtent",
            "AutomaticStationExtents",
            "StationRangeAutomatic",
            "AutomaticStartStation",
            "AutomaticEndStation",
        };

        internal static readonly string[] StationRangeModeProps =
        {
            "StationRangeMode",
            "StartStationMode",
            "EndStationMode",
            "StationRangeExtentMode",
        };

        /// <summary>
        /// Each tuple keeps a start name with its matching end name, e.g. StationStart goes with
        /// StationEnd.
        /// </summary>
        internal static readonly System.ValueTuple<string, string>[] StationRangePropPairs =
        {
            ("UserSpecifiedStationStart", "UserSpecifiedStationEnd"),
            ("StationStart", "StationEnd"),
            ("StartStation", "EndStation"),
        };

        internal static readonly string[] StationRangeMethods =
        {
            "SetStationRange",
            "SetUserSpecifiedStationRange",
            "SetStations",
        };

        internal const string StationElevationLabelTypeName =
            "StationElevationLabel";
    }
}
