/*
 * A plain data holder for one memory record, with no behaviour of its own. Strings default to
 * empty rather than null, MemoryType defaults to "QSO", and DateCreated is set to local time when
 * the object is constructed.
 */
using System;

namespace QSOMemoryBook;

public class QsoMemory
{
    public int Id { get; set; }
    /// <summary>
    /// Local and UTC start are independent properties, and nothing here keeps them consistent, so
    /// whoever sets one must set the other.
    /// </summary>
    public DateTime QsoStartLocal { get; set; }
    public DateTime QsoStartUtc { get; set; }
    /// <summary>
    /// The end times are nullable, so a record can exist without an end time.
    /// </summary>
    public DateTime? QsoEndLocal { get; set; }
    public DateTime? QsoEndUtc { get; set; }
    public string MemoryType { get; set; } = "QSO";
    public string Callsign { get; set; } = "";
    public string OperatorName { get; set; } = "";
    public string Qth { get; set; } = "";
    public string Country { get; set; } = "";
    public string GridSquare { get; set; } = "";
    public string Address { get; set; } = "";
    public string StateProvince { get; set; } = "";
    public string DxccEntity { get; set; } = "";
    public string LookupProvider { get; set; } = "";
    public string Band { get; set; } = "";
    public long FrequencyHz { get; set; }
    public string Mode { get; set; } = "";
    public string RstSent { get; set; } = "";
    public string RstReceived { get; set; } = "";
    public string TheirRadio { get; set; } = "";
    public string TheirAntenna { get; set; } = "";
    public string TheirPower { get; set; } = "";
    public string MyRadio { get; set; } = "";
    public string MyAntenna { get; set; } = "";
    public string MyPower { get; set; } = "";
    public string MemoryStory { get; set; } = "";
    public string OperatorNotes { get; set; } = "";
    public bool IsFavorite { get; set; }
    public string QslPhotoPath { get; set; } = "";
    public DateTime DateCreated { get; set; } = DateTime.Now;
    public DateTime? DateModified { get; set; }
}
