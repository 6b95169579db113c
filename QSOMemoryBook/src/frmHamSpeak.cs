/*
 * Builds a read-only help window that lists example plain-language search phrases, grouped by
 * topic, with bracketed placeholders. The constructor first runs the designer setup. Then
 * ApplyPcdHelpBrand restyles and moves the designer's text box and close button, lays a light
 * panel behind them, and adds a heading, a subtitle, a footer and an optional logo that
 * LoadPcdBrandLogo reads from disk. Last, it fills the text box with the phrase list. The close
 * button's handler, wired in the designer, closes the form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QSOMemoryBook
{
    public partial class frmHamSpeak : Form
    {
        /// <summary>
        /// Returns null when the file is missing, and the caller then leaves out the logo. A file
        /// that exists but cannot be opened or decoded throws from here up through the constructor.
        /// </summary>
        private Image LoadPcdBrandLogo()
        {
            // The path is resolved against the application's base directory, not the working
            // directory, so the image is found wherever the program is started from.
            string imagePath = Path.Combine(AppContext.BaseDirectory, "Images", "MitaNo.png");
            if (!File.Exists(imagePath)) return null;
            // The decoded image is copied into a new Bitmap because an Image made by FromStream
            // needs its stream kept open. With the copy, both using blocks can dispose the stream
            // and the original while the returned bitmap stays valid. FileShare.ReadWrite lets the
            // open succeed even while another process has the file open for writing.
            using (var stream = new FileStream(imagePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var original = Image.FromStream(stream))
                return new Bitmap(original);
        }

        /// <summary>
        /// Everything here overrides the designer layout, so this must run after
        /// InitializeComponent. The designer's 684 by 692 client area and its control positions are
        /// replaced by a 780 by 720 layout.
        /// </summary>
        private void ApplyPcdHelpBrand()
        {
            BackColor = Color.FromArgb(62, 45, 32);
            ForeColor = Color.Black;
            ClientSize = new Size(780, 720);
            Text = "QSO Memory Book - Help";

            // The panel spans 18 to 762 across and 18 to 702 down, which leaves an 18-pixel margin
            // on every side of the 780 by 720 client area. All the other controls are placed
            // inside those bounds.
            var page = new Panel
            {
                BackColor = Color.FromArgb(255, 248, 225),
                Location = new Point(18, 18),
                Size = new Size(744, 684),
                BorderStyle = BorderStyle.FixedSingle
            };
            // The panel is added to the form itself, not nested in anything, and SendToBack puts
            // it under the designer's text box and button so they draw over it.
            Controls.Add(page);
            page.SendToBack();

            // The labels sit on the form over the panel and share its background colour, so they
            // look like part of it. Each one needs BringToFront, because a newly added control
            // starts at the bottom of the z-order.
            var heading = new Label
            {
                Text = "HAM SPEAK",
                Font = new Font("Georgia", 20f, FontStyle.Bold),
                ForeColor = Color.FromArgb(28, 92, 51),
                TextAlign = ContentAlignment.MiddleLeft,
                Location = new Point(46, 32),
                Size = new Size(410, 38),
                BackColor = Color.FromArgb(255, 248, 225)
            };
            Controls.Add(heading); heading.BringToFront();

            var subtitle = new Label
            {
                Text = "Quick Search Phrases for QSO Memory Book",
                Font = new Font("Segoe UI", 10f, FontStyle.Bold),
                ForeColor = Color.FromArgb(133, 100, 55),
                TextAlign = ContentAlignment.MiddleLeft,
                Location = new Point(47, 71),
                Size = new Size(430, 24),
                BackColor = Color.FromArgb(255, 248, 225)
            };
            Controls.Add(subtitle); subtitle.BringToFront();

            // Without the image file there is simply no picture in the header; every other
            // position stays the same.
            var logo = LoadPcdBrandLogo();
            if (logo != null)
            {
                // Zoom scales the image to fit the 190 by 94 box and keeps its aspect ratio. The
                // box covers 536 to 726 across and 29 to 123 down, so it ends above the text box,
                // which starts at 130.
                var pcdLogo = new PictureBox
                {
                    Image = logo,
                    SizeMode = PictureBoxSizeMode.Zoom,
                    BackColor = Color.White,
                    Location = new Point(536, 29),
                    Size = new Size(190, 94)
                };
                Controls.Add(pcdLogo); pcdLogo.BringToFront();
            }

            // Moves the designer's text box into the panel, covering 46 to 734 across and 130 to
            // 630 down. That leaves 18 pixels clear above the footer at 648.
            rtbHamSpeak.Location = new Point(46, 130);
            rtbHamSpeak.Size = new Size(688, 500);
            rtbHamSpeak.BackColor = Color.FromArgb(250, 241, 211);
            rtbHamSpeak.ForeColor = Color.FromArgb(45, 45, 35);
            rtbHamSpeak.BorderStyle = BorderStyle.FixedSingle;

            // The footer runs from 46 to 546 across, so it ends before the close button at 624 and
            // the two share the bottom row without overlapping.
            var footer = new Label
            {
                Text = "QSO MEMORY BOOK  •  Simple Tools. Real Solutions.",
                Font = new Font("Segoe UI", 8.5f, FontStyle.Bold | FontStyle.Italic),
                ForeColor = Color.FromArgb(19, 105, 190),
                TextAlign = ContentAlignment.MiddleLeft,
                Location = new Point(46, 648),
                Size = new Size(500, 26),
                BackColor = Color.FromArgb(255, 248, 225)
            };
            Controls.Add(footer); footer.BringToFront();

            // The button covers 624 to 734 across, lining up with the text box's right edge, and
            // 645 to 677 down, inside the panel's bottom edge at 702.
            btnHamSpeakClose.Location = new Point(624, 645);
            btnHamSpeakClose.Size = new Size(110, 32);
            btnHamSpeakClose.BackColor = Color.FromArgb(133, 100, 55);
            btnHamSpeakClose.ForeColor = Color.White;
            // Flat style with a zero border draws the button as a plain coloured block. The
            // designer already turned off UseVisualStyleBackColor, so the BackColor set here is
            // what shows.
            btnHamSpeakClose.FlatStyle = FlatStyle.Flat;
            btnHamSpeakClose.FlatAppearance.BorderSize = 0;
            // Keeps the button above the panel and above the labels that were added after it.
            btnHamSpeakClose.BringToFront();
        }

        /// <summary>
        /// The order matters: InitializeComponent creates rtbHamSpeak and btnHamSpeakClose, which
        /// ApplyPcdHelpBrand then changes, and the phrase text goes last into the restyled box.
        /// </summary>
        public frmHamSpeak()
        {
            InitializeComponent();
            ApplyPcdHelpBrand();
            // Each group is a heading line followed by its phrases. Words in brackets are
            // placeholders that the user replaces before pasting the phrase into Search, as the
            // TIP section at the end shows. The designer made the box read-only, which still
            // allows selecting and copying a phrase.
            rtbHamSpeak.Text =
            @"CALLSIGNS / OPERATORS
                    Find [Callsign]
                    Show me [Callsign]
                    Find [Operator Name]
                    Who was [Operator Name]?
                    Show all contacts with [Callsign]
                    When did I last work [Callsign]?
                    When did I first work [Callsign]?
                    How many times did I work [Callsign]?

                    COUNTRY / LOCATION
                    Who did I work from [Country]?
                    Show all contacts from [Country]
                    Find contacts from [Country]
                    Who did I work in [City]?
                    How many stations did I work from [City]?
                    Show all contacts from [State / Province]
                    Show contacts from [Country]
                    Who did I work in grid [Grid]?
                    Show all contacts in grid [Grid]

                    BANDS
                    Show all [Band] contacts
                    Who did I work on [Band]?
                    Find contacts on [Band]
                    How many contacts did I make on [Band]?
                    Show [Country] contacts on [Band]
                    Show [Mode] contacts on [Band]

                    MODES
                    Who did I work on [Mode]?
                    Show all [Mode] contacts
                    Find [Mode] contacts
                    How many [Mode] contacts did I make?
                    Show QRP [Mode] contacts
                    Show [Country] contacts on [Mode]

                    FREQUENCY
                    Show contacts on [Frequency]
                    Who did I work on [Frequency]?
                    Find contacts on [Frequency]
                    Show contacts between [Frequency] and [Frequency]
                    Show contacts above [Frequency]
                    Show contacts below [Frequency]
                    Show all net frequencies

                    RADIO / RIG
                    Who has an [Radio]?
                    Show all [Radio] contacts
                    Who uses an [Radio]?
                    Find contacts using a [Radio]
                    Show contacts using an [Radio]
                    Who has a [Radio] rig?

                    ANTENNA
                    Who has a [Antenna]?
                    Show all contacts using a [Antenna]
                    Find stations using a [Antenna]
                    Who uses a [Antenna]?
                    Find operators with a [Antenna]
                    Show contacts using a [Antenna]

                    POWER / QRP
                    Show all of my QRP contacts
                    Who was running QRP?
                    Find contacts using [Power]
                    Show contacts running [Power]
                    Show contacts using [Power]
                    Who was running over [Power]?
                    Who was running under [Power]?
                    How many QRP contacts did I make?
                    Show QRP contacts on [Band]
                    Show QRP [Mode] contacts

                    RST / SIGNAL REPORT
                    Who gave me a 59?
                    Who did I give a 59?
                    Show contacts where RST received was 59
                    Show contacts where RST sent was 59
                    Find contacts with a 599 report
                    Show contacts with signal over S9
                    Who gave me 59+10?
                    Show contacts where I received 59+20

                    DATE / TIME
                    Who did I work on [Date]?
                    Show contacts from [Date]
                    How many contacts did I make on [Date]?
                    Show today's contacts
                    Show contacts from yesterday
                    Show contacts from last week
                    Show contacts from this week
                    Show contacts from last month
                    Show contacts from this month
                    Show contacts from last year
                    Show contacts from this year
                    Show my latest contact
                    Show my first contact
                    Show my last 5 contacts

                    COUNTS / QUESTIONS
                    How many contacts did I make today?
                    How many contacts did I make this month?
                    How many stations did I work from [Country]?
                    How many contacts do I have from [Country]?
                    How many [Mode] contacts did I make?
                    How many contacts did I make on [Band]?
                    How many QRP contacts do I have?
                    How many times did I work [Callsign]?

                    NETS / EVENTS
                    Show all net contacts
                    Show all net frequencies
                    Find net contacts on [Band]
                    Show contacts from the [Net Name]
                    Find [Event Name] contacts
                    Show all event contacts
                    Show contacts from [Event Name]
                    How many net contacts did I make?

                    MEMORIES / NOTES
                    Find memories about [Subject]
                    Show contacts where we talked about [Subject]
                    Find memories mentioning [Subject]
                    Show QSOs where we talked about [Subject]
                    Find contacts where we discussed [Subject]
                    Show memories mentioning [Subject]
                    Find memorable contacts

                    FAVORITES / SPECIAL CONTACTS
                    Show my favorite contacts
                    Show all DX contacts
                    How many DX contacts do I have?
                    Show favorite [Mode] contacts
                    Show favorite contacts from [Country]
                    Show favorite [Band] contacts

                    COMBINED HAM SPEAK
                    Show [Country] contacts on [Band]
                    Who did I work from [Country] on [Mode]?
                    Show QRP [Mode] contacts on [Band]
                    Find [Radio] stations using a [Antenna]
                    Show contacts from [City] on [Band]
                    Who gave me a 59 on [Band]?
                    Show [Country] contacts using a [Antenna]
                    Find QRP contacts from [Country]
                    Show [Mode] contacts from last month
                    How many [Band] contacts did I make last month?
                    How many QRP [Mode] contacts did I make this year?
                    Who did I work from [Country] on [Band] using [Mode]?
                    Show favorite DX contacts on [Band]
                    Find contacts using an [Radio] and a [Antenna]

                    COMMON HAM SPEAK
                    Find
                    Show
                    Show me
                    List
                    List all
                    Who
                    Who did I work
                    How many
                    When
                    First
                    Last
                    Latest
                    Contacts
                    Stations
                    QSOs
                    Worked
                    Using
                    From
                    On
                    With

                    COMMON HAM RADIO TERMS
                    Rig = Radio = Transceiver
                    Ant = Antenna = Aerial
                    20m = 20 meter = 20 meters
                    40m = 40 meter = 40 meters
                    QRP = Low Power
                    CW = Morse Code
                    SSB = Voice / Phone
                    RTTY = Radio Teletype
                    DX = Long Distance Contact
                    RST = Signal Report
                    QSO = Contact

                    TIP
                    Copy a phrase, replace the words inside [brackets]
                    with what you are looking for, paste it into Search,
                    and press ENTER.

                    Example:

                    How many QRP [Mode] contacts did I make
                    from [Country] on [Band] last year?

                    Could become:

                    How many QRP CW contacts did I make
                    from Japan on 20 meters last year?";

        }

        /// <summary>
        /// Wired to the button's Click in InitializeComponent. No DialogResult is set, so a caller
        /// that used ShowDialog receives Cancel.
        /// </summary>
        private void btnHamSpeakClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
