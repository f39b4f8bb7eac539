/*
 * Plain data holders for one link: the simulation setting, detector positions, side bays, the
 * vertical profile as elevation points or slope segments, horizontal curves, and lane rules for
 * reserved lanes, vehicle bans and no-change zones. Each class stores only the public fields its
 * constructor takes and checks nothing, so any ranges are kept by the dialogs that build the
 * objects. FrmComplicatedAnalysis keeps one left and one right list for every class here except
 * Setting and Detectors. Global carries a single static flag that Selection1 raises when side bays
 * are confirmed.
 */
namespace PELVELIN
{
    /// <summary>Values shared between the analysis form and its dialogs.</summary>
    public static class Global
    {
        /// <summary>Set when the side bays change, so saved lane settings are not reloaded.</summary>
        public static bool shortLanesChange = false;
    }

    /// <summary>
    /// Used by both DependentLane.iSide and FlatCurve.dependentLanePosition; Selection1 maps the
    /// grid text "Inside" to Inside and any other text to Outside.
    /// </summary>
    public enum DependentLanePosition { Inside, Outside }
    /// <summary>
    /// FrmComplicatedAnalysis starts its slopeSelection field on Elevation.
    /// </summary>
    public enum SlopeSelection { Elevation, Slope }
    public enum LaneType { MotorcycleShort, Lane1, Lane2, Lane3, Lane4, Lane5, Lane6, Short1, Short2, Short3 }
    public enum ControlWay { A, B, C, D }
    public enum CarType { NA, SmallCar, Motorcycle, Bus, Truck, SemiTrailer, Trailer }

    /// <summary>Simulation setting: runs, periods, warm-up and duration in seconds.</summary>
    public class Setting
    {
        /// <summary>
        /// All four are doubles, so nP is truncated wherever it is cast to int; it also sets the
        /// number of traffic grid rows in SetTrafficGridViews.
        /// </summary>
        public double nRun, nP, warm, dur;
        public Setting(double nRun, double nP, double warm, double dur)
        {
            this.nRun = nRun; this.nP = nP; this.warm = warm; this.dur = dur;
        }
    }

    /// <summary>
    /// Wraps one detector distance so detectors can be kept in a List&lt;Detectors&gt; on the
    /// analysis form.
    /// </summary>
    public class Detectors
    {
        public double distance;
        public Detectors(double distance) { this.distance = distance; }
    }

    /// <summary>A side bay (short lane).</summary>
    public class DependentLane
    {
        public DependentLanePosition iSide;
        /// <summary>
        /// Selection1 only builds bays with 0 &lt;= startPoint &lt; endPoint &lt;= link length in
        /// km and a laneWidth above 0.
        /// </summary>
        public double startPoint, endPoint, laneWidth;
        /// <summary>
        /// Selection1 rounds this from the grid's numeric cell with Math.Round after checking it is
        /// at least 1.
        /// </summary>
        public int laneNumbers;
        public DependentLane(DependentLanePosition iSide, double startPoint, double endPoint, int laneNumbers, double laneWidth)
        {
            this.iSide = iSide; this.startPoint = startPoint; this.endPoint = endPoint; this.laneNumbers = laneNumbers; this.laneWidth = laneWidth;
        }
    }

    public class Elevation
    {
        /// <summary>
        /// A single point given by position and height, unlike Slope, which spans a start-to-end
        /// range.
        /// </summary>
        public double start, elevation;
        public Elevation(double start, double elevation) { this.start = start; this.elevation = elevation; }
    }

    public class Slope
    {
        public double start, end, slope;
        public Slope(double start, double end, double slope) { this.start = start; this.end = end; this.slope = slope; }
    }

    public class FlatCurve
    {
        public DependentLanePosition dependentLanePosition;
        /// <summary>
        /// Neither the order of start and end nor the sign of the radius or rate is checked here.
        /// </summary>
        public double start, end, curvatureRadius, superelevationRate;
        public FlatCurve(DependentLanePosition dependentLanePosition, double start, double end, double curvatureRadius, double superelevationRate)
        {
            this.dependentLanePosition = dependentLanePosition; this.start = start; this.end = end;
            this.curvatureRadius = curvatureRadius; this.superelevationRate = superelevationRate;
        }
    }

    public class ReservedLane
    {
        public LaneType laneType;
        public double startPoint, endPoint;
        public ControlWay controlWay;
        /// <summary>
        /// Three vehicle-class slots per rule; each slot takes any CarType value, including NA.
        /// </summary>
        public CarType carType1, carType2, carType3;
        public ReservedLane(LaneType laneType, double startPoint, double endPoint, ControlWay controlWay, CarType carType1, CarType carType2, CarType carType3)
        {
            this.laneType = laneType; this.startPoint = startPoint; this.endPoint = endPoint; this.controlWay = controlWay;
            this.carType1 = carType1; this.carType2 = carType2; this.carType3 = carType3;
        }
    }

    public class ProhibitedVehicles
    {
        public LaneType laneType;
        public double startPoint, endPoint;
        public CarType carType1, carType2, carType3;
        public ProhibitedVehicles(LaneType laneType, double startPoint, double endPoint, CarType carType1, CarType carType2, CarType carType3)
        {
            this.laneType = laneType; this.startPoint = startPoint; this.endPoint = endPoint;
            this.carType1 = carType1; this.carType2 = carType2; this.carType3 = carType3;
        }
    }

    public class ProhibitChange
    {
        public LaneType laneType;
        public double separationWidth, startPoint, endPoint;
        public ProhibitChange(LaneType laneType, double separationWidth, double startPoint, double endPoint)
        {
            this.laneType = laneType; this.separationWidth = separationWidth; this.startPoint = startPoint; this.endPoint = endPoint;
        }
    }
}
