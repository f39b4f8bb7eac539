// Plain stand-in for the outside traffic simulator HTSS_PELVELIN.exe. This is NOT the real
// simulation engine: it reads the 610/611 records of htss.txt, makes up simple figures from the
// flows and vehicle mix, and writes Htssout.txt in the layout that RunEXE in
// FrmComplicatedAnalysis.Simulation.cs reads by fixed token offsets:
//   "STATISTICS" + 24          direction 1 OUTFLOW of period 2
//   "STATISTICS" + 35 + 9*nP   direction 2 OUTFLOW of period 2 (53, 62, 71 for nP = 2, 3, 4)
//   "SPEED" + 18, 19 / 22, 23  free and average speed of direction 1 / direction 2
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace HTSS_PELVELIN
{
    internal static class Program
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // One record: 610|611 1 <row> <flow> <small car> <motorcycle> <tour bus> <truck> <semi-trailer> <trailer>
        private sealed class Record
        {
            public string Row;
            public double Flow;
            public double[] Mix;
            public double Heavy { get { return Mix[2] + Mix[3] + Mix[4] + Mix[5]; } }
            // 80 km/h, less 0.3 km/h per percent of heavy vehicles and 0.1 per percent of motorcycles.
            public double FreeSpeed { get { return Math.Max(30, 80 - 0.3 * Heavy - 0.1 * Mix[1]); } }
            // Falls as the flow grows (half the free speed at 2000 veh/h), kept within 5 km/h .. free speed.
            public double AverageSpeed
            {
                get { double x = Flow / 2000.0; return Math.Min(FreeSpeed, Math.Max(5, FreeSpeed / (1 + x * x))); }
            }
        }

        private static int Main()
        {
            var dir1 = new List<Record>();
            var dir2 = new List<Record>();
            string error;
            try
            {
                error = ReadInput("htss.txt", dir1, dir2);
            }
            catch (FormatException)
            {
                error = "htss.txt holds a record with a value that is not a number";
            }
            if (error != null)
            {
                File.WriteAllText("Htssout.txt", "HTSS_PELVELIN stand-in: no results, " + error + Environment.NewLine);
                Console.WriteLine("HTSS_PELVELIN stand-in: " + error);
                return 1;
            }

            int directions = dir2.Count > 0 ? 2 : 1;
            var output = new StringBuilder();
            output.AppendLine("HTSS_PELVELIN STAND-IN OUTPUT NOT THE REAL SIMULATOR");
            output.AppendLine("LINK STATISTICS");
            WriteDirection(output, 1, dir1);
            if (directions == 2)
                WriteDirection(output, 2, dir2);

            // Speeds use the last period of each direction. Without a second direction, row 2
            // shows zero flow with direction 1's mix, so its average speed equals its free speed.
            Record last1 = dir1[dir1.Count - 1];
            Record last2 = directions == 2 ? dir2[dir2.Count - 1] : new Record { Flow = 0, Mix = last1.Mix };
            output.AppendLine("AVERAGE SPEED");
            output.AppendLine(string.Format("PERIODS {0} DIRECTIONS {1} SPEEDS IN KMH FOR THE LAST PERIOD", dir1.Count, directions));
            output.AppendLine("DIRECTION FLOW FREE_SPEED AVG_SPEED");
            output.AppendLine(string.Join(" ", "1", Number(last1.Flow, "0"), Number(last1.FreeSpeed), Number(last1.AverageSpeed)));
            output.AppendLine(string.Join(" ", "2", Number(last2.Flow, "0"), Number(last2.FreeSpeed), Number(last2.AverageSpeed)));
            output.AppendLine("END OF STAND-IN OUTPUT");
            File.WriteAllText("Htssout.txt", output.ToString());

            Console.WriteLine("HTSS_PELVELIN stand-in: wrote Htssout.txt for {0} periods, {1} direction(s)", dir1.Count, directions);
            return 0;
        }

        // Reads the 610/611 records that follow the "5555 30" marker. Returns null, or why it failed.
        private static string ReadInput(string path, List<Record> dir1, List<Record> dir2)
        {
            if (!File.Exists(path))
                return "htss.txt not found";
            string[] lines = File.ReadAllLines(path);
            if (lines.All(string.IsNullOrWhiteSpace))
                return "htss.txt is empty";
            int marker = Array.FindIndex(lines, l => l.Trim() == "5555 30");
            if (marker < 0)
                return "no '5555 30' marker in htss.txt";

            foreach (string line in lines.Skip(marker + 1))
            {
                string[] t = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (t.Length == 0)
                    continue;
                if (t[0] != "610" && t[0] != "611")
                    break;
                if (t.Length < 10)
                    return "record with fewer than 10 values: " + line.Trim();
                var record = new Record
                {
                    Row = t[2],
                    Flow = Math.Max(0, double.Parse(t[3], Inv)),
                    Mix = t.Skip(4).Take(6).Select(s => double.Parse(s, Inv)).ToArray()
                };
                (t[0] == "610" ? dir1 : dir2).Add(record);
            }
            if (dir1.Count == 0)
                return "no 610 records after the marker";
            if (dir2.Count > 0 && dir2.Count != dir1.Count)
                return "the number of 611 records differs from the number of 610 records";
            return null;
        }

        // "DIRECTION d", a 9-word column header, then one 9-value row per period (OUTFLOW is column 4).
        private static void WriteDirection(StringBuilder output, int direction, List<Record> records)
        {
            output.AppendLine("DIRECTION " + direction);
            output.AppendLine("PERIOD ROW INFLOW OUTFLOW CAR_PCT MOTO_PCT HEAVY_PCT FREE_SPEED AVG_SPEED");
            for (int i = 0; i < records.Count; i++)
            {
                Record r = records[i];
                output.AppendLine(string.Join(" ", (i + 1).ToString(Inv), r.Row, Number(r.Flow, "0"), Number(r.Flow, "0"),
                    Number(r.Mix[0]), Number(r.Mix[1]), Number(r.Heavy), Number(r.FreeSpeed), Number(r.AverageSpeed)));
            }
        }

        private static string Number(double value, string format = "0.0")
        {
            return value.ToString(format, Inv);
        }
    }
}
