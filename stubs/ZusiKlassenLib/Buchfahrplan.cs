/*
 * Stands in for the simulator's class library (ZusiKlassenLib): the timetable of a train.
 */
using System;
using System.Collections.Generic;

namespace ZusiKlassenLib.Buchfahrplan
{
    public class Buchfahrplan
    {
        public List<FplZeile> FplZeilen { get; set; } = new List<FplZeile>();
    }

    /// <summary>
    /// One timetable line.
    /// </summary>
    public class FplZeile
    {
        /// <summary>
        /// Distance in metres from the start of the run.
        /// </summary>
        public double Laufweg { get; set; }

        public FplName Name { get; set; }

        public FplRglGgl RglGgl { get; set; }

        public FplZeit Ankunft { get; set; }

        public FplZeit Abfahrt { get; set; }
    }

    public class FplName
    {
        public string Text { get; set; }
    }

    public class FplZeit
    {
        public DateTime? Time { get; set; }

        public FplEintrag FplEintrag { get; set; }
    }

    /// <summary>
    /// The track a line is valid for: both, only the regular one or only the opposite one.
    /// </summary>
    public enum FplRglGgl
    {
        Beide,
        RglGgl,
        GglRgl
    }

    /// <summary>
    /// Kind of a time entry; an Ausschaltdatum is no stop time.
    /// </summary>
    public enum FplEintrag
    {
        Normal,
        Ausschaltdatum
    }
}
