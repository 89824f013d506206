/*
 * Two serializable settings structs with the same fields and the same Reset defaults, differing
 * only in the version numbers on their optional fields. Because they are structs, copies are
 * independent and a fresh value is all zeros, so Reset is what supplies defaults such as Cycle 64
 * and Enabled true.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System;

namespace Norvetix.Models
{
    [Serializable]
    public struct RenderObjectSettings
    {

        /// <summary>
        /// OptionalField lets older serialized data without ObjectType still load, leaving it at
        /// its zero value.
        /// </summary>
        [OptionalField(VersionAdded = 13)]
        public RenderObjectType ObjectType;

        public ulong Cycle;
        public ColorStyle Color;
        public CombineStyle Combine;
        public AnimationStyle Animation;
        public AnimationDirection Direction;
        public DecayPattern Decay;
        public float DecayAmount;
        public bool Enabled;
        public float Alpha;

        public int X1;
        public int Y1;
        public int X2;
        public int Y2;

        public float F1;
        public float F2;

        /// <summary>
        /// NonSerialized and XmlIgnore keep this field out of both binary and XML output, so after
        /// loading it holds 0 rather than Reset's 1.
        /// </summary>
        [NonSerialized]
        [OptionalField(VersionAdded = 12)]
        [XmlIgnore]
        public int type;

        /// <summary>
        /// Excluded from serialization the same way, so any object held here is lost on a round
        /// trip.
        /// </summary>
        [NonSerialized]
        [OptionalField(VersionAdded = 13)]
        [XmlIgnore]
        public object Extension;

        /// <summary>
        /// Sets every field, the non-serialized ones included, so a reset value doesn't depend on
        /// what was there before.
        /// </summary>
        public void Reset()
        {

            ObjectType = RenderObjectType.PulsePoint;

            Cycle = 64;
            Color = ColorStyle.Blue;
            Combine = CombineStyle.OR;
            Animation = AnimationStyle.PulseWave;
            Direction = AnimationDirection.Forward;
            Decay = DecayPattern.Linear;
            DecayAmount = 0;
            Alpha = 0;
            Enabled = true;

            X1 = 0;
            Y1 = 0;
            X2 = 0;
            Y2 = 0;

            F1 = 0;
            F2 = 0;

            Extension = null;

            type = 1;
        }

    }

    /// <summary>
    /// Same layout as RenderObjectSettings, but a separate type; neither declares a conversion, so
    /// values move between them only field by field.
    /// </summary>
    [Serializable]
    public struct RenderSettings
    {

        [OptionalField(VersionAdded = 14)]
        public RenderObjectType ObjectType;

        public ulong Cycle;
        public ColorStyle Color;
        public CombineStyle Combine;
        public AnimationStyle Animation;
        public AnimationDirection Direction;
        public DecayPattern Decay;
        public float DecayAmount;
        public bool Enabled;
        public float Alpha;

        public int X1;
        public int Y1;
        public int X2;
        public int Y2;

        public float F1;
        public float F2;

        [NonSerialized]
        [OptionalField(VersionAdded = 13)]
        [XmlIgnore]
        public int type;

        [NonSerialized]
        [OptionalField(VersionAdded = 14)]
        [XmlIgnore]
        public object Extension;

        public void Reset()
        {

            ObjectType = RenderObjectType.PulsePoint;

            Cycle = 64;
            Color = ColorStyle.Blue;
            Combine = CombineStyle.OR;
            Animation = AnimationStyle.PulseWave;
            Direction = AnimationDirection.Forward;
            Decay = DecayPattern.Linear;
            DecayAmount = 0;
            Alpha = 0;
            Enabled = true;

            X1 = 0;
            Y1 = 0;
            X2 = 0;
            Y2 = 0;

            F1 = 0;
            F2 = 0;

            Extension = null;

            type = 1;
        }

    }
}
