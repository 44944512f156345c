/*
 * Loads a channel list and PMU settings from the file named by the first command-line argument,
 * then shows them in three data-bound grids and a set of input controls. Each text box and combo
 * box handler validates its input into a g_ field and puts the last accepted value back when a new
 * one fails. Some handlers also push their value to the ProtokolWorker straight away. The Start
 * button hands the remaining settings and the phasor, analog and digital tables to the worker,
 * builds a config frame and starts a timer. On each tick the timer refreshes the data, mirrors the
 * worker's connection state and counters into the colour, icon and status strip, and then sends a
 * data frame.
 */
namespace C37Simulator
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using System.Net;

    /// <summary>
    /// The g_ fields hold the last accepted input values. The handlers write them back into their
    /// boxes when a new entry fails to parse or is out of range.
    /// </summary>
    public class C37Sim :System.Windows.Forms.Form
    {
        /// <summary>
        /// True from a start until the matching stop. StartButton_Click toggles on it, SetColor
        /// picks the started colour from it, and OnClosing stops the worker only while it is true.
        /// </summary>
        bool m_Start;   // für den Timer
        //*****************
        // Merken der Werte für den Neustart
        // Namen des PMU
        string g_PMUName = "";
        // ID des PMU
        UInt16 g_PMUID = 0;
        // Nominale Frequenz des Netzes 60 u. 50
        UInt16 g_FNom = 50;
        string g_IPAdr = "0";
        /// <summary>
        /// This is the last port that parsed as 0 to 65535. It reaches the worker only when a run
        /// starts.
        /// </summary>
        UInt16 g_Port = 0;
        // Wiederholrate
        Int16 g_RepRate = 50;
        // TimeBase
        UInt32 g_TimeBase = 0;
        //******************
        Int64 g_TOffset = 0;            //Positiv nach der Zeit
        /// <summary>
        /// This is the frac offset exactly as typed. FOffset_TextChanged hands it to the worker
        /// without scaling.
        /// </summary>
        long g_FOffset = 0;
        //*****************
        bool g_InvalidIsSet;
        // Value to manipulte the Header
        UInt32 g_MPData = 0;
        /// <summary>
        /// All four manipulation values are kept within 24 bits by their text handlers, so each
        /// ranges from 0 to 16777215.
        /// </summary>
        UInt32 g_MPCRC = 0;
        UInt32 g_MPTime = 0;
        UInt32 g_MPHeader = 0;
        //*****************
        //
        Timer m_SendTimer = new Timer();
        /// <summary>
        /// This mirrors the worker's m_Connected and is only refreshed in the timer tick, so it can
        /// lag the worker by up to one timer interval.
        /// </summary>
        private bool IsConnected = false;
        /// <summary>
        /// This counts changes to the connected state during the current run and appears in the
        /// status text as "Connected n".
        /// </summary>
        private int ReConns = 0;
        /// <summary>
        /// DataEx and ConfigEx are this form's copies of the worker's m_DataEx and m_ConfigEx. Each
        /// tick compares against them to decide whether the status strip needs redrawing.
        /// </summary>
        private int DataEx = 0;
        private int ConfigEx = 0;

        private UInt32 m_Ticks;
        /// <summary>
        /// A single worker is created with the form and reused by every start and stop, so settings
        /// pushed by handlers before a start are already in place when it starts.
        /// </summary>
        private ProtokolWorker TheWorker = new ProtokolWorker();

        private IContainer components;
        private DataGridView PhasorGridView;
        private BindingSource phasorBindingSource;

        /// <summary>
        /// The _Phasor table of this data set is filled from the file and passed to the worker as
        /// PhasorsTable. The analog and digital data sets work the same way.
        /// </summary>
        private Phasor phasor;
        private DataGridView AnalogGridView;

        private BindingSource analogBindingSource;
        private Analog analog;
        private DataGridView DigitalGridView;
        private Digital digital;
        private BindingSource digitalBindingSource;
        private Button StartButton;
        private TextBox PMUName;
        private Label PMUNameLabel;
        private Label PMUIDLabel;
        private TextBox PMU_ID;
        private Label FNomLabel;
        private Label TimeBaseLabel;
        private TextBox TimeBase;
        private Label RepRateLabel;
        private ComboBox RepRateComboBox;
        private ComboBox FNomComboBox;
        private CheckBox DFreqCheckBox;
        private CheckBox AnalogsCheckBox;
        private CheckBox PhasorCheckBox;
        private CheckBox PhasorPolarCheckBox;
        private CheckBox DataInvalidCheckBox;
        private CheckBox PMUErrorCheckBox;
        private CheckBox NoSyncCheckBox;
        private CheckBox ConfigChangedCheckBox;
        private TrackBar FreqTrackBar;
        private Label FreqMinLabel;
        private Label FreqMaxLabel;
        private Label FreqLabel;
        private StatusStrip statusStrip1;
        private TextBox IPAdr;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private TextBox PortNbr;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewComboBoxColumn Typ;
        private DataGridViewTextBoxColumn factorDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn value1DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn value2DataGridViewTextBoxColumn;

        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn1;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewTextBoxColumn factorDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn valueDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn2;
        private DataGridViewCheckBoxColumn onDataGridViewTextBoxColumn;
        private CheckBox TCPcheckBox;
        private TextBox TOffset;
        private Label TOffsetLabel;
        private TextBox FOffset;
        private Label FracOffsetLabel;
        private CheckBox InvalidTimeCheckBox;
        private TextBox MPData;
        private Label MPDataLabel;
        private GroupBox MPGroupLabel;
        private TextBox MPCRC;
        private Label MPCRCLabel;
        private TextBox MPTime;
        private Label MPTimeLabel;
        private TextBox MPHeader;
        private Label MPHeaderLabel;
        // Zeit für den Sendetimer
        int m_repRate = 1;

        // der Connectionstring für das Statusfenster
        string connString = "";


        /// <summary>
        /// Only the first argument is used. With no arguments, the form opens with defaults and
        /// stays idle until Start is pressed.
        /// </summary>
        public C37Sim(string[] args)
        {
            // This is set only when the file yields more than one entry. It decides whether the
            // form starts sending on its own and minimises.
            var ok = false;

            // Must run first, because every later step writes to controls created here.
            this.InitializeComponent();
            
            // ein paar Label besorgen
            TOffset.Text = g_TOffset.ToString();
            // Each Text write raises TextChanged. So, like the line above, these assignments run
            // the handlers, which parse the zeros and hand them to the worker.
            FOffset.Text = g_FOffset.ToString();
            // for ever maipulation handling added.
            MPData.Text = g_MPData.ToString();
            MPCRC.Text = g_MPCRC.ToString();
            MPTime.Text = g_MPTime.ToString();
            MPHeader.Text = g_MPHeader.ToString();

            // Defaultmäßig auf Float schalten
            DFreqCheckBox.CheckState = CheckState.Checked;
            // Moving a box from unchecked to checked raises CheckedChanged. Together with the line
            // above, this sets the worker's float and polar flags to true before any start.
            PhasorCheckBox.CheckState = CheckState.Checked;
            AnalogsCheckBox.CheckState = CheckState.Checked;
            PhasorPolarCheckBox.CheckState = CheckState.Checked;
            // Farbe setzen
            this.SetColor();

            // Both slash and backslash are split on, so a path in either style ends with its file
            // name.
            string delimStr = "/\\";
            string[] pointlist;
            foreach (string arg in args)
            {
                // Splitting on both slash and backslash leaves the file name as the last element,
                // and that becomes the window title.
                pointlist = arg.Split(delimStr.ToCharArray());
                this.Name = "C37Sim " + pointlist.GetValue((pointlist.Length - 1));
                this.Text = Name;

                // Icons besorgen....
                try
                {
                    // Icon files are loaded from the working directory. If one is missing or fails
                    // to load, the exception is swallowed and the form keeps its current icon.
                    this.Icon = new Icon("Start.ico");
                }
                catch
                {
                }
                // read in the data
                CSVData.ReadFile(arg);
                // have to fill the labels with the Dict data
                this.PMUName.Text = CSVData.SettingsDict["NAME"];
                // Like the name above, these writes run the TextChanged handlers, so the g_ fields
                // take the file's values. An ID or port that does not parse is replaced by the
                // current default, which is 0.
                this.PMU_ID.Text = CSVData.SettingsDict["ID"];
                this.IPAdr.Text = CSVData.SettingsDict["IPADDR"];
                this.PortNbr.Text = CSVData.SettingsDict["PORT"];
                // set the FNomcombobox the right value
                int ic = 0;
                // If the file's FNOM matches no item, SelectedIndex is left as it is and g_FNom
                // keeps its default of 50.
                foreach (var itn in FNomComboBox.Items)
                {
                    // This is an exact text comparison, so a value such as "50.0" matches neither
                    // item.
                    if (itn.ToString() == CSVData.SettingsDict["FNOM"])
                    {
                        // Setting SelectedIndex raises SelectedIndexChanged, which sets g_FNom,
                        // the frequency labels and the worker's FreqAct.
                        FNomComboBox.SelectedIndex = ic;
                        break;
                    }
                    ic++;
                }
                // set the Timebase label
                this.TimeBase.Text = CSVData.SettingsDict["TIMEBASE"];
                // set the reprate combobox to the right value
                int ir = 0;
                // The same applies to REPRATE: without an exact text match, for example "50",
                // g_RepRate stays at 50.
                foreach (var item in RepRateComboBox.Items)
                {
                    if (item.ToString() == CSVData.SettingsDict["REPRATE"])
                    {
                        // Setting SelectedIndex raises SelectedIndexChanged, which parses the item
                        // into g_RepRate.
                        RepRateComboBox.SelectedIndex = ir;
                        break;
                    }
                    ir++;
                }
                // set the TCP mode
                if (CSVData.SettingsDict["IPTYPE"] == "UDP")
                {
                    // Only the exact text "UDP" selects UDP. Any other value, including "udp",
                    // checks TCP. The box state is read only when a run starts.
                    this.TCPcheckBox.CheckState = CheckState.Unchecked;
                }
                else
                {
                    this.TCPcheckBox.CheckState = CheckState.Checked;
                }
                // Datatable einrichten CSVData.DataList
                // Zuerst die Analogen ...
                for (int i = 0; i < CSVData.DataList.Count; i++)
                {
                    // Entries of any type other than these three cases add no row.
                    switch (CSVData.DataList[i].type)
                    {
                        case INTERNAL_DATA.CSV_ANALOG:
                            this.analog._Analog.AddAnalogRow(
                                CSVData.DataList[i].name,
                                0f,
                                0f,
                                "S",
                                0u);
                            break;
                        case INTERNAL_DATA.CSV_PHASOR:
                            // A phasor whose t field is "A" becomes a current phasor ("I").
                            // Anything else becomes a voltage phasor ("V").
                            if (CSVData.DataList[i].t == "A")
                            {

                                this.phasor._Phasor.AddPhasorRow(
                                    CSVData.DataList[i].name,
                                    0f,
                                    0f,
                                    1f,
                                    "I",
                                    0u);

                            }
                            else
                            {
                                this.phasor._Phasor.AddPhasorRow(
                                    CSVData.DataList[i].name,
                                    0f,
                                    0f,
                                    1f,
                                    "V",
                                    0u);

                            }
                            break;
                        case INTERNAL_DATA.CSV_STATUS:
                            // Digital rows are added once per CSV_STATUS entry, in file order.
                            this.digital._Digital.AddDigitalRow(CSVData.DataList[i].name, true, false);
                            break;
                    }
                }
                // wenn Daten vorhanden sind dann Start und Minimieren
                if (CSVData.DataList.Count > 1)
                {
                    // A file with a single entry gives Count 1. It still fills the grids, but it
                    // does not start sending on its own.
                    ok = true;
                }
                // Only the first command-line argument is used, and any further ones are ignored.
                break;
            }
            // Interrupt befördern
            m_SendTimer.Tick += new System.EventHandler(this.m_SendTimer_Tick);
            // StartButton_Click toggles on m_Start. It must be false here so that the call below
            // takes the start branch.
            m_Start = false;
            // The tick handler is attached before this point, so an automatic start already has a
            // working timer.
            if (ok)
            {
                // The handler does not use its arguments, so null for both is accepted.
                this.StartButton_Click(null, null);
                WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Connected overrides started, and started overrides idle. The invalid-time setting uses a
        /// separate set of colours, so it stays visible in every state.
        /// </summary>
        private void SetColor()
        {
            if (g_InvalidIsSet)
            {
                BackColor = Color.BlueViolet;
                // The checks run from weakest to strongest, and each later match overwrites the
                // colour set before it.
                if (m_Start)
                    BackColor = Color.OrangeRed;
                if (IsConnected)
                    BackColor = Color.LawnGreen;
            }
            else
            {
                BackColor = Color.LightBlue;
                if (m_Start)
                    BackColor = Color.Orange;
                if (IsConnected)
                    BackColor = Color.LightGreen;
            }
        }
        private void AnalogGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void PhasorGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void DigitalGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Each click flips between the two branches according to m_Start. The start branch copies
        /// the g_ fields and tables into the worker, builds the config frame, starts the worker and
        /// then the timer. The stop branch stops the worker, then the timer.
        /// </summary>
        private void StartButton_Click(object sender, EventArgs e)
        {
            if (m_Start)
            {
                // The reconnect count starts again at zero for each run.
                ReConns = 0;
                m_Start = false;
                StartButton.Text = "Start";
                TheWorker.Stop();
                // Clearing this means the first tick after the next start will see any connection
                // as a change, so it is counted again from zero.
                IsConnected = false;
                // Once the timer stops, no more ticks call UpdateData or SendDataFrame.
                m_SendTimer.Stop();
                this.SetColor();
                try
                {
                    this.Icon = new Icon("Start.ico");
                }
                catch { }
            }
            else
            {
                try
                {
                    this.Icon = new Icon("DisConnected.ico");
                }
                catch
                {
                }
                // The TCP box has an empty change handler, so its state only matters here at start
                // time.
                if (this.TCPcheckBox.CheckState == CheckState.Checked)
                {
                    this.TheWorker.IsUDP = false;
                }
                else
                {
                    this.TheWorker.IsUDP = true;
                }
                // g_IPAdr only ever holds its initial value or text that IPAddress.Parse already
                // accepted in IPAdr_TextChanged.
                TheWorker.IPAddr = IPAddress.Parse(g_IPAdr);
                TheWorker.Port = g_Port;
                TheWorker.PMUName = g_PMUName;
                TheWorker.PMUID = g_PMUID;
                // Name, ID, address, port, rate, nominal frequency and time base are handed over
                // only here, so edits made while running take effect at the next start. Time
                // offset, frac offset, actual frequency, format flags and status bits are pushed
                // to the worker directly by their handlers.
                TheWorker.RepRate = g_RepRate;
                TheWorker.FNom = g_FNom;
                TheWorker.TimeBase = g_TimeBase;
                // The offset is entered in milliseconds and handed on in 100 ns units. So 1 ms
                // becomes 10000 and 5 ms becomes 50000.
                TheWorker.TOffsethnSec = g_TOffset * 10000;
                TheWorker.PhasorsTable = phasor._Phasor;
                TheWorker.AnalogTable = analog._Analog;
                TheWorker.DigitalTable = digital._Digital;
                // This is called after every setting and table above has been assigned, and before
                // Start.
                TheWorker.CreateConfigFrame(1);
                TheWorker.Start();
                // Timer einstellen
                if (g_RepRate > 0)
                {
                    // The timer runs at a third of the frame period, using integer division. At 50
                    // frames/s this gives 1000 / 50 = 20 ms and 20 / 3 = 6 ms. At 60 frames/s it
                    // gives 16 / 3 = 5 ms.
                    m_repRate = 1000 / g_RepRate;
                    m_repRate = m_repRate / 3;
                }
                else
                {
                    // A negative rate means one frame every that many seconds. For example, -5
                    // gives 5000 ms, and 5000 / 3 = 1666 ms. The combo box offers no zero, so this
                    // branch only sees negative values. A zero would give an interval of 0, which
                    // the Windows Forms timer does not accept.
                    m_repRate = 1000 * (-g_RepRate);
                    m_repRate = m_repRate / 3;
                }
                // in ms
                m_SendTimer.Interval = m_repRate;
                m_SendTimer.Start();
                // m_Start is set before SetColor runs, so the form takes the started colour.
                m_Start = true;
                StartButton.Text = "Stop";
                this.SetColor();
            }
        }// END StartButton_Click

        /// <summary>
        /// Because the timer runs at a third of the frame period, several ticks fall within one
        /// frame. UpdateData returns early on the ticks where the sample has not changed.
        /// </summary>
        private void m_SendTimer_Tick(object sender, EventArgs e)
        {
            // UpdateData shows the sample being sent in the grids; it returns at once while the sample is the same
            TheWorker.UpdateData();
            m_Ticks++;
            var hasToUpdata = false;
            // schauen ob eine Connection existiert
            if (IsConnected != TheWorker.m_Connected)
            {
                // The form's copy follows the worker's flag whenever the two differ. This covers
                // both connecting and losing the connection.
                IsConnected = TheWorker.m_Connected;
                if (IsConnected)
                {
                    // Each change to connected counts as a reconnect. For example, the first
                    // connection of a run shows "Connected 1 -- ".
                    ReConns++;
                    connString = "Connected " + ReConns.ToString() + " -- ";
                    this.SetColor();
                    try
                    {
                        this.Icon = new Icon("Connected.ico");
                    }
                    catch { }
                }
                else
                {
                    // and a bit Status for the user
                    this.SetColor();
                    // On a disconnect, connString is replaced but ReConns keeps its value, so the
                    // next connection shows the following number.
                    connString = "DisConnected -- ";
                    try
                    {
                        this.Icon = new Icon("DisConnected.ico");
                    }
                    catch
                    {
                    }
                }
                // A connection change always forces a status redraw, even when the counters stayed
                // the same.
                hasToUpdata = true;
            }
            // only update if something change
            if (DataEx != TheWorker.m_DataEx)
            {
                DataEx = TheWorker.m_DataEx;
                hasToUpdata = true;
            }
            if (ConfigEx != TheWorker.m_ConfigEx)
            {
                ConfigEx = TheWorker.m_ConfigEx;
                hasToUpdata = true;
            }
            // The status strip is redrawn only when the connection, data or config counters
            // changed, not on every tick.
            if (hasToUpdata)
            {
                // The text reads, for example, "Connected 2 -- 120:3", which is the connection
                // text, the data count and then the config count.
                toolStripStatusLabel1.Text = connString + DataEx.ToString() + ":" + ConfigEx.ToString();
                statusStrip1.Update();
            }
            // This is called on every tick, whatever the connection state.
            TheWorker.SendDataFrame();
        }
        private void RepRateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Repratestring holen
            string RepRateText = RepRateComboBox.SelectedItem.ToString();
            // The items are whole numbers from -60 to 60, without zero. A negative value means
            // seconds per frame, as handled in StartButton_Click.
            g_RepRate = Convert.ToInt16(RepRateText);
        }

        private void TimeBase_TextChanged(object sender, EventArgs e)
        {
            UInt32 TimeVal;

            // The time base reaches the worker only when a run starts, so changing it mid-run has
            // no effect on the current run.
            string TimeBaseText = TimeBase.Text;
            try
            {
                TimeVal = Convert.ToUInt32(TimeBaseText);
                // The time base must fit in 24 bits, so at most 16777215. A rejected value puts
                // the stored one back into the box. That write raises TextChanged again, and this
                // time the old value parses and is kept. Empty or non-numeric text throws and is
                // replaced the same way, so the box cannot stay blank.
                if (TimeVal <= 0x00FFFFFF)
                {
                    g_TimeBase = TimeVal;
                }
                else
                {
                    TimeBase.Text = g_TimeBase.ToString();
                }
            }
            catch
            {
                TimeVal = 0;
                TimeBase.Text = g_TimeBase.ToString();
            }

        }

        private void PMUName_TextChanged(object sender, EventArgs e)
        {
            // Any text is accepted, including empty. The box itself limits it to 16 characters.
            g_PMUName = PMUName.Text;
        }

        private void PMU_ID_TextChanged(object sender, EventArgs e)
        {
            UInt16 PMUIDVal;

            // The ID reaches the worker only at the next start.
            string PMUIDText = PMU_ID.Text;
            try
            {
                // Convert.ToUInt16 throws for negative numbers, values above 65535 and empty text.
                // The box then falls back to the last accepted ID.
                PMUIDVal = Convert.ToUInt16(PMUIDText);
                g_PMUID = PMUIDVal;
            }
            catch
            {
                PMUIDVal = 0;
                PMU_ID.Text = g_PMUID.ToString();
            }
        }

        private void FNomComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Electrical frequency of system
            // fundamental frequency of all signals
            string ElecFreqText = FNomComboBox.SelectedItem.ToString();
            // Any item other than "50" is treated as 60 Hz.
            if (ElecFreqText.Equals("50"))
            {
                g_FNom = 50;            // 50 Hz
                FreqMinLabel.Text = "49.50";
                FreqMaxLabel.Text = "50.50";
                FreqLabel.Text = "Freq: " + "50.000";
                TheWorker.FreqAct = 50;
            }
            else
            {
                g_FNom = 60;            // 60 Hz
                FreqMinLabel.Text = "59.50";
                FreqMaxLabel.Text = "60.50";
                FreqLabel.Text = "Freq: " + "60.000";
                TheWorker.FreqAct = 60;
            }
        }

        private void DFreqCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // This and the three handlers below push their flag to the worker immediately, so they
            // also change a running stream.
            CheckState dfreqfloat = this.DFreqCheckBox.CheckState;
            if (dfreqfloat == CheckState.Checked)
            {
                TheWorker.FreqFloat = true;
            }
            else
            {
                TheWorker.FreqFloat = false;
            }
        }

        private void AnalogsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckState Analogfloat = this.AnalogsCheckBox.CheckState;
            if (Analogfloat == CheckState.Checked)
            {
                TheWorker.AnalogFloat = true;
            }
            else
            {
                TheWorker.AnalogFloat = false;
            }
        }

        private void PhasorCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckState Phasorfloat = this.PhasorCheckBox.CheckState;
            if (Phasorfloat == CheckState.Checked)
            {
                TheWorker.PhasorFloat = true;
            }
            else
            {
                TheWorker.PhasorFloat = false;
            }
        }

        private void PhasorPolarCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckState PhasorPolar = this.PhasorPolarCheckBox.CheckState;
            if (PhasorPolar == CheckState.Checked)
            {
                TheWorker.PhasorPolar = true;
            }
            else
            {
                TheWorker.PhasorPolar = false;
            }
        }
        private void FreqTrackBar_Scroll(object sender, EventArgs e)
        {
            // The result uses g_FNom, so the bar always moves around the nominal frequency
            // currently selected.
            int val = FreqTrackBar.Value;
            int MaxV = FreqTrackBar.Maximum;
            int MinV = FreqTrackBar.Minimum;
            Double Akt_Freq = Convert.ToDouble(g_FNom);
            // The shift is val / (Maximum - Minimum) Hz on top of the nominal frequency. With the
            // bar at -103..103 that is val / 206, so each step is about 0.00485 Hz. At 50 Hz
            // nominal the ends give 49.5 and 50.5 Hz, matching the min and max labels.
            Akt_Freq = Akt_Freq + (((1 * 1.0) / (1 * (MaxV - MinV))) * (1 * val));
            FreqLabel.Text = "Freq: " + Akt_Freq.ToString("F04");
            // The double is narrowed to float for the worker. A shift of 51 steps at 50 Hz gives
            // about 50.2476 Hz.
            TheWorker.FreqAct = (float)Akt_Freq;
        }

        private void IPAdr_TextChanged(object sender, EventArgs e)
        {
            string IPAdrText = IPAdr.Text;
            try
            {
                // The parsed address is not kept. Only the text is stored, and StartButton_Click
                // parses it again.
                IPAddress ipadr = IPAddress.Parse(IPAdrText);
                g_IPAdr = IPAdrText;
                IPAdrText = "";
            }
            catch (Exception err)
            {
                // The parser message is shown in the status strip and overwrites the connection
                // text until the next counter change. Valid input clears it.
                IPAdrText = err.Message;
            }
            toolStripStatusLabel1.Text = IPAdrText;
            statusStrip1.Update();
        }

        private void PortNbr_TextChanged(object sender, EventArgs e)
        {
            UInt16 PortVal;

            // The port is stored as text. Like the ID, it reaches the worker only at the next
            // start.
            string PortNbrText = PortNbr.Text;
            try
            {
                // As with the ID, only 0 to 65535 is stored, and anything else falls back to the
                // last accepted port.
                PortVal = Convert.ToUInt16(PortNbrText);
                g_Port = PortVal;
            }
            catch
            {
                PortNbr.Text = g_Port.ToString();
            }
        }

        private void DataInvalidCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Each status checkbox sets or clears only its own bit in the worker's PMUStatus, so
            // checkboxes can be combined freely and take effect while running.
            if (DataInvalidCheckBox.CheckState == CheckState.Checked)
            {
                // This is bit 15 of the status word. The clear mask keeps bits 0 to 14, so the
                // other status checkboxes stay as they are.
                TheWorker.PMUStatus |= 0x8000;
            }
            else
            {
                TheWorker.PMUStatus &= 0x7FFF;
            }

        }

        private void PMUErrorCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (PMUErrorCheckBox.CheckState == CheckState.Checked)
            {
                // This is bit 14. The clear mask 0xBFFF keeps every other bit of the low 16.
                TheWorker.PMUStatus |= 0x4000;
            }
            else
            {
                TheWorker.PMUStatus &= 0xBFFF;
            }
        }

        private void NoSyncCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (NoSyncCheckBox.CheckState == CheckState.Checked)
            {
                // This is bit 13, cleared with 0xDFFF.
                TheWorker.PMUStatus |= 0x2000;
            }
            else
            {
                TheWorker.PMUStatus &= 0xDFFF;
            }
        }

        private void ConfigChangedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (ConfigChangedCheckBox.CheckState == CheckState.Checked)
            {
                // This is bit 10, cleared with 0xFBFF.
                TheWorker.PMUStatus |= 0x0400;
            }
            else
            {
                TheWorker.PMUStatus &= 0xFBFF;
            }
        }
        /// <summary>
        /// Closing while idle skips the Stop call, because the worker was never started.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // aufräumen
            if (this.m_Start)
            {
                m_Start = false;
                // The worker is stopped only if it was started, before the base class handles the
                // close.
                TheWorker.Stop();
            }
            base.OnClosing(e);
        }

        private void TCPcheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void phasorBindingSource_CurrentChanged(object sender, EventArgs e)
        {

        }

        private void TOffset_TextChanged(object sender, EventArgs e)
        {
            Int64 TimVal;

            // Negative values are allowed and move the time the other way. For example, -2 becomes
            // -20000.
            string TimOffText = TOffset.Text;
            try
            {
                TimVal = Convert.ToInt64(TimOffText);
                g_TOffset = TimVal;
                // This uses the same conversion as StartButton_Click: milliseconds times 10000
                // gives 100 ns units. It applies to the running worker at once.
                TheWorker.TOffsethnSec = TimVal * 10000;
            }
            catch
            {
                TOffset.Text = g_TOffset.ToString();
            }

        }

        private void FOffset_TextChanged(object sender, EventArgs e)
        {
            Int64 TimVal;

            // Any Int64 is accepted. A bad entry puts the last accepted value back into the box.
            string TimOffText = FOffset.Text;
            try
            {
                TimVal = Convert.ToInt64(TimOffText);
                g_FOffset = TimVal;
                // Unlike the time offset, the frac offset is passed on unscaled.
                TheWorker.FOffset = TimVal;
            }
            catch
            {
                FOffset.Text = g_FOffset.ToString();
            }
        }

        private void InvalidTimeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Both flags change together, and SetColor afterwards switches to the matching colour
            // set at once.
            if (InvalidTimeCheckBox.CheckState == CheckState.Checked)
            {
                TheWorker.DoCreateInvalidTime = true;
                // g_InvalidIsSet only selects the colour set in SetColor. The worker gets its own
                // flag.
                g_InvalidIsSet = true;
            }
            else
            {
                g_InvalidIsSet = false;
                TheWorker.DoCreateInvalidTime = false;
            }
            this.SetColor();
        }

        private void MPData_TextChanged(object sender, EventArgs e)
        {
            UInt32 intVal;

            // Empty or non-numeric text goes to the catch without updating the worker. The reset
            // write raises TextChanged again, and that pass then hands the stored value over.
            var MPVal = MPData.Text;
            try
            {
                intVal = Convert.ToUInt32(MPVal);
                // Like the time base, a manipulation value must fit in 24 bits. The worker is
                // updated after the check with the stored value, so a rejected entry hands over
                // the previous one again.
                if (intVal <= 0x00FFFFFF)
                {
                    g_MPData = intVal;
                }
                else
                {
                    MPData.Text = g_MPData.ToString();
                }
                TheWorker.DoManipulateDataFrame = g_MPData;
            }
            catch
            {
                intVal = 0;
                MPData.Text = g_MPData.ToString();
            }
        }

            private void MPCRC_TextChanged(object sender, EventArgs e)
            {
                UInt32 intVal;
            
                // This has the same flow as MPData_TextChanged, but feeds DoManipulateCRC.
                var MPVal = MPCRC.Text;
                try
                {
                    intVal = Convert.ToUInt32(MPVal);
                    // The same 24-bit rule applies, and the worker again receives the stored
                    // value.
                    if (intVal <= 0x00FFFFFF)
                    {
                        g_MPCRC = intVal;
                    }
                    else
                    {
                        MPCRC.Text = g_MPCRC.ToString();
                    }
                    TheWorker.DoManipulateCRC = g_MPCRC;
            }
                catch
                {
                    intVal = 0;
                    MPCRC.Text = g_MPCRC.ToString();
                }
            }

        private void MPTime_TextChanged(object sender, EventArgs e)
        {
            UInt32 intVal;

            // This has the same flow as MPData_TextChanged, but feeds DoManipulateTime.
            var MPVal = MPTime.Text;
            try
            {
                intVal = Convert.ToUInt32(MPVal);
                // The same 24-bit rule applies, and the worker again receives the stored value.
                if (intVal <= 0x00FFFFFF)
                {
                    g_MPTime = intVal;
                }
                else
                {
                    MPTime.Text = g_MPTime.ToString();
                }
                TheWorker.DoManipulateTime = g_MPTime;
            }
            catch
            {
                intVal = 0;
                MPTime.Text = g_MPTime.ToString();
            }
        }

        private void MPHeader_TextChanged(object sender, EventArgs e)
        {
            UInt32 intVal;

            // This has the same flow as MPData_TextChanged, but feeds DoManipulateHeader.
            var MPVal = MPHeader.Text;
            try
            {
                intVal = Convert.ToUInt32(MPVal);
                // The same 24-bit rule applies, and the worker again receives the stored value.
                if (intVal <= 0x00FFFFFF)
                {
                    g_MPHeader = intVal;
                }
                else
                {
                    MPHeader.Text = g_MPHeader.ToString();
                }
                TheWorker.DoManipulateHeader = g_MPHeader;
            }
            catch
            {
                intVal = 0;
                MPHeader.Text = g_MPHeader.ToString();
            }
        }

        /// <summary>
        /// Die benutzten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the three binding sources, since InitializeComponent creates them
            // with this container. Disposing it releases them along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PhasorGridView = new System.Windows.Forms.DataGridView();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Typ = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.factorDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.value1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.value2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.phasorBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.phasor = new C37Simulator.Phasor();
            this.AnalogGridView = new System.Windows.Forms.DataGridView();
            this.nameDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.factorDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.analogBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.analog = new C37Simulator.Analog();
            this.DigitalGridView = new System.Windows.Forms.DataGridView();
            this.nameDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.onDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.digitalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.digital = new C37Simulator.Digital();
            this.StartButton = new System.Windows.Forms.Button();
            this.PMUName = new System.Windows.Forms.TextBox();
            this.PMUNameLabel = new System.Windows.Forms.Label();
            this.PMUIDLabel = new System.Windows.Forms.Label();
            this.PMU_ID = new System.Windows.Forms.TextBox();
            this.FNomLabel = new System.Windows.Forms.Label();
            this.TimeBaseLabel = new System.Windows.Forms.Label();
            this.TimeBase = new System.Windows.Forms.TextBox();
            this.RepRateLabel = new System.Windows.Forms.Label();
            this.RepRateComboBox = new System.Windows.Forms.ComboBox();
            this.FNomComboBox = new System.Windows.Forms.ComboBox();
            this.DFreqCheckBox = new System.Windows.Forms.CheckBox();
            this.AnalogsCheckBox = new System.Windows.Forms.CheckBox();
            this.PhasorCheckBox = new System.Windows.Forms.CheckBox();
            this.PhasorPolarCheckBox = new System.Windows.Forms.CheckBox();
            this.DataInvalidCheckBox = new System.Windows.Forms.CheckBox();
            this.PMUErrorCheckBox = new System.Windows.Forms.CheckBox();
            this.NoSyncCheckBox = new System.Windows.Forms.CheckBox();
            this.ConfigChangedCheckBox = new System.Windows.Forms.CheckBox();
            this.FreqTrackBar = new System.Windows.Forms.TrackBar();
            this.FreqLabel = new System.Windows.Forms.Label();
            this.FreqMinLabel = new System.Windows.Forms.Label();
            this.FreqMaxLabel = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.IPAdr = new System.Windows.Forms.TextBox();
            this.PortNbr = new System.Windows.Forms.TextBox();
            this.TCPcheckBox = new System.Windows.Forms.CheckBox();
            this.TOffset = new System.Windows.Forms.TextBox();
            this.TOffsetLabel = new System.Windows.Forms.Label();
            this.FOffset = new System.Windows.Forms.TextBox();
            this.FracOffsetLabel = new System.Windows.Forms.Label();
            this.InvalidTimeCheckBox = new System.Windows.Forms.CheckBox();
            this.MPData = new System.Windows.Forms.TextBox();
            this.MPDataLabel = new System.Windows.Forms.Label();
            this.MPGroupLabel = new System.Windows.Forms.GroupBox();
            this.MPHeader = new System.Windows.Forms.TextBox();
            this.MPHeaderLabel = new System.Windows.Forms.Label();
            this.MPTime = new System.Windows.Forms.TextBox();
            this.MPTimeLabel = new System.Windows.Forms.Label();
            this.MPCRC = new System.Windows.Forms.TextBox();
            this.MPCRCLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label phasorLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label analogLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label digitalLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label IPAdrLabel1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PhasorGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.phasorBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.phasor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AnalogGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.analogBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.analog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DigitalGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.digital)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FreqTrackBar)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.MPGroupLabel.SuspendLayout();
            this.SuspendLayout();
            // 
            // phasorLabel
            // 
            phasorLabel.AutoSize = true;
            phasorLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            phasorLabel.Location = new System.Drawing.Point(12, 248);
            phasorLabel.Name = "PhasorLabel";
            phasorLabel.Size = new System.Drawing.Size(46, 13);
            phasorLabel.TabIndex = 24;
            phasorLabel.Text = "Phasor";
            // 
            // analogLabel
            // 
            analogLabel.AutoSize = true;
            analogLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            analogLabel.Location = new System.Drawing.Point(15, 395);
            analogLabel.Name = "AnalogLabel";
            analogLabel.Size = new System.Drawing.Size(46, 13);
            analogLabel.TabIndex = 25;
            analogLabel.Text = "Analog";
            // 
            // digitalLabel
            // 
            digitalLabel.AutoSize = true;
            digitalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            digitalLabel.Location = new System.Drawing.Point(11, 542);
            digitalLabel.Name = "Digitallabel";
            digitalLabel.Size = new System.Drawing.Size(43, 13);
            digitalLabel.TabIndex = 26;
            digitalLabel.Text = "Digital";
            // 
            // IPAdrLabel1
            // 
            IPAdrLabel1.AutoSize = true;
            IPAdrLabel1.Location = new System.Drawing.Point(184, 23);
            IPAdrLabel1.Name = "IPAdrLabel1";
            IPAdrLabel1.Size = new System.Drawing.Size(33, 13);
            IPAdrLabel1.TabIndex = 31;
            IPAdrLabel1.Text = "IPAdr";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(349, 23);
            label2.Name = "Port";
            label2.Size = new System.Drawing.Size(26, 13);
            label2.TabIndex = 35;
            label2.Text = "Port";
            // 
            // PhasorGridView
            // 
            this.PhasorGridView.AutoGenerateColumns = false;
            this.PhasorGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PhasorGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.Typ,
            this.factorDataGridViewTextBoxColumn1,
            this.value1DataGridViewTextBoxColumn,
            this.value2DataGridViewTextBoxColumn});
            this.PhasorGridView.DataSource = this.phasorBindingSource;
            this.PhasorGridView.Location = new System.Drawing.Point(12, 267);
            this.PhasorGridView.Name = "PhasorGridView";
            this.PhasorGridView.Size = new System.Drawing.Size(522, 115);
            this.PhasorGridView.TabIndex = 15;
            this.PhasorGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.PhasorGridView_CellContentClick);
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // Typ
            // 
            this.Typ.DataPropertyName = "Typ";
            this.Typ.FillWeight = 50F;
            this.Typ.HeaderText = "Typ";
            this.Typ.Items.AddRange(new object[] {
            "V",
            "I"});
            this.Typ.Name = "Typ";
            this.Typ.Width = 50;
            // 
            // factorDataGridViewTextBoxColumn1
            // 
            this.factorDataGridViewTextBoxColumn1.DataPropertyName = "Factor";
            this.factorDataGridViewTextBoxColumn1.HeaderText = "Factor";
            this.factorDataGridViewTextBoxColumn1.Name = "factorDataGridViewTextBoxColumn1";
            // 
            // value1DataGridViewTextBoxColumn
            // 
            this.value1DataGridViewTextBoxColumn.DataPropertyName = "Value_1";
            this.value1DataGridViewTextBoxColumn.HeaderText = "Value_1";
            this.value1DataGridViewTextBoxColumn.Name = "value1DataGridViewTextBoxColumn";
            // 
            // value2DataGridViewTextBoxColumn
            // 
            this.value2DataGridViewTextBoxColumn.DataPropertyName = "Value_2";
            this.value2DataGridViewTextBoxColumn.HeaderText = "Value_2";
            this.value2DataGridViewTextBoxColumn.Name = "value2DataGridViewTextBoxColumn";
            // 
            // phasorBindingSource
            // 
            this.phasorBindingSource.DataMember = "Phasor";
            this.phasorBindingSource.DataSource = this.phasor;
            this.phasorBindingSource.CurrentChanged += new System.EventHandler(this.phasorBindingSource_CurrentChanged);
            // 
            // phasor
            // 
            this.phasor.DataSetName = "Phasor";
            this.phasor.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // AnalogGridView
            // 
            this.AnalogGridView.AutoGenerateColumns = false;
            this.AnalogGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.AnalogGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn1,
            this.dataGridViewComboBoxColumn1,
            this.factorDataGridViewTextBoxColumn,
            this.valueDataGridViewTextBoxColumn1});
            this.AnalogGridView.DataSource = this.analogBindingSource;
            this.AnalogGridView.Location = new System.Drawing.Point(12, 413);
            this.AnalogGridView.Name = "AnalogGridView";
            this.AnalogGridView.Size = new System.Drawing.Size(522, 115);
            this.AnalogGridView.TabIndex = 16;
            this.AnalogGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.AnalogGridView_CellContentClick);
            // 
            // nameDataGridViewTextBoxColumn1
            // 
            this.nameDataGridViewTextBoxColumn1.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn1.FillWeight = 150F;
            this.nameDataGridViewTextBoxColumn1.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn1.MaxInputLength = 16;
            this.nameDataGridViewTextBoxColumn1.Name = "nameDataGridViewTextBoxColumn1";
            this.nameDataGridViewTextBoxColumn1.Width = 150;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DataPropertyName = "Typ";
            this.dataGridViewComboBoxColumn1.HeaderText = "Typ";
            this.dataGridViewComboBoxColumn1.Items.AddRange(new object[] {
            "S",
            "R",
            "P"});
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // factorDataGridViewTextBoxColumn
            // 
            this.factorDataGridViewTextBoxColumn.DataPropertyName = "Factor";
            this.factorDataGridViewTextBoxColumn.HeaderText = "Factor";
            this.factorDataGridViewTextBoxColumn.Name = "factorDataGridViewTextBoxColumn";
            // 
            // valueDataGridViewTextBoxColumn1
            // 
            this.valueDataGridViewTextBoxColumn1.DataPropertyName = "Value";
            this.valueDataGridViewTextBoxColumn1.HeaderText = "Value";
            this.valueDataGridViewTextBoxColumn1.Name = "valueDataGridViewTextBoxColumn1";
            // 
            // analogBindingSource
            // 
            this.analogBindingSource.DataMember = "Analog";
            this.analogBindingSource.DataSource = this.analog;
            // 
            // analog
            // 
            this.analog.DataSetName = "Analog";
            this.analog.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // DigitalGridView
            // 
            this.DigitalGridView.AutoGenerateColumns = false;
            this.DigitalGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DigitalGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn2,
            this.onDataGridViewTextBoxColumn});
            this.DigitalGridView.DataSource = this.digitalBindingSource;
            this.DigitalGridView.Location = new System.Drawing.Point(11, 560);
            this.DigitalGridView.Name = "DigitalGridView";
            this.DigitalGridView.Size = new System.Drawing.Size(523, 115);
            this.DigitalGridView.TabIndex = 17;
            this.DigitalGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DigitalGridView_CellContentClick);
            // 
            // nameDataGridViewTextBoxColumn2
            // 
            this.nameDataGridViewTextBoxColumn2.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn2.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn2.Name = "nameDataGridViewTextBoxColumn2";
            // 
            // onDataGridViewTextBoxColumn
            // 
            this.onDataGridViewTextBoxColumn.DataPropertyName = "On";
            this.onDataGridViewTextBoxColumn.FalseValue = "FALSE";
            this.onDataGridViewTextBoxColumn.FillWeight = 50F;
            this.onDataGridViewTextBoxColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.onDataGridViewTextBoxColumn.HeaderText = "On";
            this.onDataGridViewTextBoxColumn.Name = "onDataGridViewTextBoxColumn";
            this.onDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.onDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.onDataGridViewTextBoxColumn.TrueValue = "True";
            this.onDataGridViewTextBoxColumn.Width = 50;
            // 
            // digitalBindingSource
            // 
            this.digitalBindingSource.DataMember = "Digital";
            this.digitalBindingSource.DataSource = this.digital;
            // 
            // digital
            // 
            this.digital.DataSetName = "Digital";
            this.digital.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // StartButton
            // 
            this.StartButton.AccessibleDescription = "Start or stop the simu";
            this.StartButton.AccessibleName = "StartButton";
            this.StartButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.StartButton.Location = new System.Drawing.Point(460, 18);
            this.StartButton.Name = "StartButton";
            this.StartButton.Size = new System.Drawing.Size(75, 23);
            this.StartButton.TabIndex = 50;
            this.StartButton.Text = "Start";
            this.StartButton.UseVisualStyleBackColor = true;
            this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // PMUName
            // 
            this.PMUName.Location = new System.Drawing.Point(54, 20);
            this.PMUName.MaxLength = 16;
            this.PMUName.Name = "PMUName";
            this.PMUName.Size = new System.Drawing.Size(100, 20);
            this.PMUName.TabIndex = 1;
            this.PMUName.TextChanged += new System.EventHandler(this.PMUName_TextChanged);
            // 
            // PMUNameLabel
            // 
            this.PMUNameLabel.AutoSize = true;
            this.PMUNameLabel.Location = new System.Drawing.Point(12, 23);
            this.PMUNameLabel.Name = "PMUNameLabel";
            this.PMUNameLabel.Size = new System.Drawing.Size(35, 13);
            this.PMUNameLabel.TabIndex = 6;
            this.PMUNameLabel.Text = "Name";
            // 
            // PMUIDLabel
            // 
            this.PMUIDLabel.AutoSize = true;
            this.PMUIDLabel.Location = new System.Drawing.Point(12, 56);
            this.PMUIDLabel.Name = "PMUIDLabel";
            this.PMUIDLabel.Size = new System.Drawing.Size(18, 13);
            this.PMUIDLabel.TabIndex = 7;
            this.PMUIDLabel.Text = "ID";
            // 
            // PMU_ID
            // 
            this.PMU_ID.Location = new System.Drawing.Point(54, 53);
            this.PMU_ID.Name = "PMU_ID";
            this.PMU_ID.Size = new System.Drawing.Size(100, 20);
            this.PMU_ID.TabIndex = 4;
            this.PMU_ID.TextChanged += new System.EventHandler(this.PMU_ID_TextChanged);
            // 
            // FNomLabel
            // 
            this.FNomLabel.AutoSize = true;
            this.FNomLabel.Location = new System.Drawing.Point(12, 88);
            this.FNomLabel.Name = "FNomLabel";
            this.FNomLabel.Size = new System.Drawing.Size(35, 13);
            this.FNomLabel.TabIndex = 9;
            this.FNomLabel.Text = "FNom";
            // 
            // TimeBaseLabel
            // 
            this.TimeBaseLabel.AutoSize = true;
            this.TimeBaseLabel.Location = new System.Drawing.Point(184, 56);
            this.TimeBaseLabel.Name = "TimeBaseLabel";
            this.TimeBaseLabel.Size = new System.Drawing.Size(48, 13);
            this.TimeBaseLabel.TabIndex = 11;
            this.TimeBaseLabel.Text = "TimBase";
            // 
            // TimeBase
            // 
            this.TimeBase.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.TimeBase.Location = new System.Drawing.Point(238, 52);
            this.TimeBase.Name = "TimeBase";
            this.TimeBase.Size = new System.Drawing.Size(100, 20);
            this.TimeBase.TabIndex = 5;
            this.TimeBase.TextChanged += new System.EventHandler(this.TimeBase_TextChanged);
            // 
            // RepRateLabel
            // 
            this.RepRateLabel.AutoSize = true;
            this.RepRateLabel.Location = new System.Drawing.Point(184, 88);
            this.RepRateLabel.Name = "RepRateLabel";
            this.RepRateLabel.Size = new System.Drawing.Size(50, 13);
            this.RepRateLabel.TabIndex = 13;
            this.RepRateLabel.Text = "RepRate";
            // 
            // RepRateComboBox
            // 
            this.RepRateComboBox.FormattingEnabled = true;
            this.RepRateComboBox.Items.AddRange(new object[] {
            "-60",
            "-30",
            "-20",
            "-15",
            "-10",
            "-5",
            "-4",
            "-3",
            "-2",
            "-1",
            "1",
            "3",
            "5",
            "10",
            "12",
            "15",
            "20",
            "25",
            "30",
            "40",
            "50",
            "60"});
            this.RepRateComboBox.Location = new System.Drawing.Point(238, 85);
            this.RepRateComboBox.Name = "RepRateComboBox";
            this.RepRateComboBox.Size = new System.Drawing.Size(100, 21);
            this.RepRateComboBox.TabIndex = 7;
            this.RepRateComboBox.SelectedIndexChanged += new System.EventHandler(this.RepRateComboBox_SelectedIndexChanged);
            // 
            // FNomComboBox
            // 
            this.FNomComboBox.FormattingEnabled = true;
            this.FNomComboBox.Items.AddRange(new object[] {
            "50",
            "60"});
            this.FNomComboBox.Location = new System.Drawing.Point(54, 85);
            this.FNomComboBox.Name = "FNomComboBox";
            this.FNomComboBox.Size = new System.Drawing.Size(100, 21);
            this.FNomComboBox.TabIndex = 6;
            this.FNomComboBox.SelectedIndexChanged += new System.EventHandler(this.FNomComboBox_SelectedIndexChanged);
            // 
            // DFreqCheckBox
            // 
            this.DFreqCheckBox.AutoSize = true;
            this.DFreqCheckBox.Location = new System.Drawing.Point(54, 116);
            this.DFreqCheckBox.Name = "DFreqCheckBox";
            this.DFreqCheckBox.Size = new System.Drawing.Size(78, 17);
            this.DFreqCheckBox.TabIndex = 8;
            this.DFreqCheckBox.Text = "DFreq float";
            this.DFreqCheckBox.UseVisualStyleBackColor = true;
            this.DFreqCheckBox.CheckedChanged += new System.EventHandler(this.DFreqCheckBox_CheckedChanged);
            // 
            // AnalogsCheckBox
            // 
            this.AnalogsCheckBox.AutoSize = true;
            this.AnalogsCheckBox.Location = new System.Drawing.Point(54, 140);
            this.AnalogsCheckBox.Name = "AnalogsCheckBox";
            this.AnalogsCheckBox.Size = new System.Drawing.Size(87, 17);
            this.AnalogsCheckBox.TabIndex = 10;
            this.AnalogsCheckBox.Text = "Analogs float";
            this.AnalogsCheckBox.UseVisualStyleBackColor = true;
            this.AnalogsCheckBox.CheckedChanged += new System.EventHandler(this.AnalogsCheckBox_CheckedChanged);
            // 
            // PhasorCheckBox
            // 
            this.PhasorCheckBox.AutoSize = true;
            this.PhasorCheckBox.Location = new System.Drawing.Point(151, 116);
            this.PhasorCheckBox.Name = "PhasorCheckBox";
            this.PhasorCheckBox.Size = new System.Drawing.Size(87, 17);
            this.PhasorCheckBox.TabIndex = 9;
            this.PhasorCheckBox.Text = "Phasors float";
            this.PhasorCheckBox.UseVisualStyleBackColor = true;
            this.PhasorCheckBox.CheckedChanged += new System.EventHandler(this.PhasorCheckBox_CheckedChanged);
            // 
            // PhasorPolarCheckBox
            // 
            this.PhasorPolarCheckBox.AutoSize = true;
            this.PhasorPolarCheckBox.Location = new System.Drawing.Point(151, 140);
            this.PhasorPolarCheckBox.Name = "PhasorPolarCheckBox";
            this.PhasorPolarCheckBox.Size = new System.Drawing.Size(90, 17);
            this.PhasorPolarCheckBox.TabIndex = 11;
            this.PhasorPolarCheckBox.Text = "Phasors polar";
            this.PhasorPolarCheckBox.UseVisualStyleBackColor = true;
            this.PhasorPolarCheckBox.CheckedChanged += new System.EventHandler(this.PhasorPolarCheckBox_CheckedChanged);
            // 
            // DataInvalidCheckBox
            // 
            this.DataInvalidCheckBox.AutoSize = true;
            this.DataInvalidCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.DataInvalidCheckBox.ForeColor = System.Drawing.Color.Navy;
            this.DataInvalidCheckBox.Location = new System.Drawing.Point(452, 62);
            this.DataInvalidCheckBox.Name = "DataInvalidCheckBox";
            this.DataInvalidCheckBox.Size = new System.Drawing.Size(83, 17);
            this.DataInvalidCheckBox.TabIndex = 20;
            this.DataInvalidCheckBox.Text = "Data Invalid";
            this.DataInvalidCheckBox.UseVisualStyleBackColor = true;
            this.DataInvalidCheckBox.CheckedChanged += new System.EventHandler(this.DataInvalidCheckBox_CheckedChanged);
            // 
            // PMUErrorCheckBox
            // 
            this.PMUErrorCheckBox.AutoSize = true;
            this.PMUErrorCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.PMUErrorCheckBox.ForeColor = System.Drawing.Color.Navy;
            this.PMUErrorCheckBox.Location = new System.Drawing.Point(460, 89);
            this.PMUErrorCheckBox.Name = "PMUErrorCheckBox";
            this.PMUErrorCheckBox.Size = new System.Drawing.Size(75, 17);
            this.PMUErrorCheckBox.TabIndex = 21;
            this.PMUErrorCheckBox.Text = "PMU Error";
            this.PMUErrorCheckBox.UseVisualStyleBackColor = true;
            this.PMUErrorCheckBox.CheckedChanged += new System.EventHandler(this.PMUErrorCheckBox_CheckedChanged);
            // 
            // NoSyncCheckBox
            // 
            this.NoSyncCheckBox.AutoSize = true;
            this.NoSyncCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.NoSyncCheckBox.ForeColor = System.Drawing.Color.Navy;
            this.NoSyncCheckBox.Location = new System.Drawing.Point(468, 116);
            this.NoSyncCheckBox.Name = "NoSyncCheckBox";
            this.NoSyncCheckBox.Size = new System.Drawing.Size(67, 17);
            this.NoSyncCheckBox.TabIndex = 22;
            this.NoSyncCheckBox.Text = "No Sync";
            this.NoSyncCheckBox.UseVisualStyleBackColor = true;
            this.NoSyncCheckBox.CheckedChanged += new System.EventHandler(this.NoSyncCheckBox_CheckedChanged);
            // 
            // ConfigChangedCheckBox
            // 
            this.ConfigChangedCheckBox.AutoSize = true;
            this.ConfigChangedCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ConfigChangedCheckBox.ForeColor = System.Drawing.Color.Navy;
            this.ConfigChangedCheckBox.Location = new System.Drawing.Point(434, 140);
            this.ConfigChangedCheckBox.Name = "ConfigChangedCheckBox";
            this.ConfigChangedCheckBox.Size = new System.Drawing.Size(101, 17);
            this.ConfigChangedCheckBox.TabIndex = 23;
            this.ConfigChangedCheckBox.Text = "Config changed";
            this.ConfigChangedCheckBox.UseVisualStyleBackColor = true;
            this.ConfigChangedCheckBox.CheckedChanged += new System.EventHandler(this.ConfigChangedCheckBox_CheckedChanged);
            // 
            // FreqTrackBar
            // 
            this.FreqTrackBar.Location = new System.Drawing.Point(89, 215);
            this.FreqTrackBar.Maximum = 103;
            this.FreqTrackBar.Minimum = -103;
            this.FreqTrackBar.Name = "FreqTrackBar";
            this.FreqTrackBar.Size = new System.Drawing.Size(412, 42);
            this.FreqTrackBar.TabIndex = 27;
            this.FreqTrackBar.Scroll += new System.EventHandler(this.FreqTrackBar_Scroll);
            // 
            // FreqLabel
            // 
            this.FreqLabel.AutoSize = true;
            this.FreqLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FreqLabel.Location = new System.Drawing.Point(14, 218);
            this.FreqLabel.Name = "FreqLabel";
            this.FreqLabel.Size = new System.Drawing.Size(32, 13);
            this.FreqLabel.TabIndex = 28;
            this.FreqLabel.Text = "Freq";
            // 
            // FreqMinLabel
            // 
            this.FreqMinLabel.AutoSize = true;
            this.FreqMinLabel.Location = new System.Drawing.Point(83, 219);
            this.FreqMinLabel.Name = "FreqMinLabel";
            this.FreqMinLabel.Size = new System.Drawing.Size(22, 13);
            this.FreqMinLabel.TabIndex = 29;
            this.FreqMinLabel.Text = ".....";
            // 
            // FreqMaxLabel
            // 
            this.FreqMaxLabel.AutoSize = true;
            this.FreqMaxLabel.Location = new System.Drawing.Point(482, 219);
            this.FreqMaxLabel.Name = "FreqMaxLabel";
            this.FreqMaxLabel.Size = new System.Drawing.Size(19, 13);
            this.FreqMaxLabel.TabIndex = 30;
            this.FreqMaxLabel.Text = "....";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 211);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStrip1.Size = new System.Drawing.Size(546, 22);
            this.statusStrip1.TabIndex = 33;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(109, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // IPAdr
            // 
            this.IPAdr.Location = new System.Drawing.Point(238, 20);
            this.IPAdr.Name = "IPAdr";
            this.IPAdr.Size = new System.Drawing.Size(100, 20);
            this.IPAdr.TabIndex = 2;
            this.IPAdr.TextChanged += new System.EventHandler(this.IPAdr_TextChanged);
            // 
            // PortNbr
            // 
            this.PortNbr.Location = new System.Drawing.Point(381, 20);
            this.PortNbr.Name = "PortNbr";
            this.PortNbr.Size = new System.Drawing.Size(51, 20);
            this.PortNbr.TabIndex = 3;
            this.PortNbr.TextChanged += new System.EventHandler(this.PortNbr_TextChanged);
            // 
            // TCPcheckBox
            // 
            this.TCPcheckBox.AutoSize = true;
            this.TCPcheckBox.Location = new System.Drawing.Point(381, 53);
            this.TCPcheckBox.Name = "TCPcheckBox";
            this.TCPcheckBox.Size = new System.Drawing.Size(47, 17);
            this.TCPcheckBox.TabIndex = 51;
            this.TCPcheckBox.Text = "TCP";
            this.TCPcheckBox.UseVisualStyleBackColor = true;
            this.TCPcheckBox.CheckedChanged += new System.EventHandler(this.TCPcheckBox_CheckedChanged);
            // 
            // TOffset
            // 
            this.TOffset.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.TOffset.Location = new System.Drawing.Point(343, 114);
            this.TOffset.Name = "TOffset";
            this.TOffset.Size = new System.Drawing.Size(80, 20);
            this.TOffset.TabIndex = 12;
            this.TOffset.TextChanged += new System.EventHandler(this.TOffset_TextChanged);
            // 
            // TOffsetLabel
            // 
            this.TOffsetLabel.AutoSize = true;
            this.TOffsetLabel.Location = new System.Drawing.Point(261, 117);
            this.TOffsetLabel.Name = "TOffsetLabel";
            this.TOffsetLabel.Size = new System.Drawing.Size(77, 13);
            this.TOffsetLabel.TabIndex = 53;
            this.TOffsetLabel.Text = "T-offset (msec)";
            // 
            // FOffset
            // 
            this.FOffset.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.FOffset.Location = new System.Drawing.Point(343, 137);
            this.FOffset.Name = "FOffset";
            this.FOffset.Size = new System.Drawing.Size(80, 20);
            this.FOffset.TabIndex = 54;
            this.FOffset.TextChanged += new System.EventHandler(this.FOffset_TextChanged);
            // 
            // FracOffsetLabel
            // 
            this.FracOffsetLabel.AutoSize = true;
            this.FracOffsetLabel.Location = new System.Drawing.Point(260, 141);
            this.FracOffsetLabel.Name = "FracOffsetLabel";
            this.FracOffsetLabel.Size = new System.Drawing.Size(57, 13);
            this.FracOffsetLabel.TabIndex = 55;
            this.FracOffsetLabel.Text = "Frac offset";
            // 
            // InvalidTimeCheckBox
            // 
            this.InvalidTimeCheckBox.AutoSize = true;
            this.InvalidTimeCheckBox.Location = new System.Drawing.Point(381, 84);
            this.InvalidTimeCheckBox.Name = "InvalidTimeCheckBox";
            this.InvalidTimeCheckBox.Size = new System.Drawing.Size(45, 17);
            this.InvalidTimeCheckBox.TabIndex = 56;
            this.InvalidTimeCheckBox.Text = "T :-(";
            this.InvalidTimeCheckBox.UseVisualStyleBackColor = true;
            this.InvalidTimeCheckBox.CheckedChanged += new System.EventHandler(this.InvalidTimeCheckBox_CheckedChanged);
            // 
            // MPData
            // 
            this.MPData.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MPData.Location = new System.Drawing.Point(296, 15);
            this.MPData.Name = "MPData";
            this.MPData.Size = new System.Drawing.Size(70, 20);
            this.MPData.TabIndex = 57;
            this.MPData.TextChanged += new System.EventHandler(this.MPData_TextChanged);
            // 
            // MPDataLabel
            // 
            this.MPDataLabel.AutoSize = true;
            this.MPDataLabel.Location = new System.Drawing.Point(260, 18);
            this.MPDataLabel.Name = "MPDataLabel";
            this.MPDataLabel.Size = new System.Drawing.Size(33, 13);
            this.MPDataLabel.TabIndex = 58;
            this.MPDataLabel.Text = "Data ";
            // 
            // MPGroupLabel
            // 
            this.MPGroupLabel.Controls.Add(this.MPHeader);
            this.MPGroupLabel.Controls.Add(this.MPHeaderLabel);
            this.MPGroupLabel.Controls.Add(this.MPTime);
            this.MPGroupLabel.Controls.Add(this.MPTimeLabel);
            this.MPGroupLabel.Controls.Add(this.MPCRC);
            this.MPGroupLabel.Controls.Add(this.MPCRCLabel);
            this.MPGroupLabel.Controls.Add(this.MPData);
            this.MPGroupLabel.Controls.Add(this.MPDataLabel);
            this.MPGroupLabel.Location = new System.Drawing.Point(14, 163);
            this.MPGroupLabel.Name = "MPGroupLabel";
            this.MPGroupLabel.Size = new System.Drawing.Size(521, 41);
            this.MPGroupLabel.TabIndex = 59;
            this.MPGroupLabel.TabStop = false;
            this.MPGroupLabel.Text = "Manipulation of the data frame (every x frames)";
            // 
            // MPHeader
            // 
            this.MPHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MPHeader.Location = new System.Drawing.Point(55, 15);
            this.MPHeader.Name = "MPHeader";
            this.MPHeader.Size = new System.Drawing.Size(70, 20);
            this.MPHeader.TabIndex = 63;
            this.MPHeader.TextChanged += new System.EventHandler(this.MPHeader_TextChanged);
            // 
            // MPHeaderLabel
            // 
            this.MPHeaderLabel.AutoSize = true;
            this.MPHeaderLabel.Location = new System.Drawing.Point(10, 18);
            this.MPHeaderLabel.Name = "MPHeaderLabel";
            this.MPHeaderLabel.Size = new System.Drawing.Size(42, 13);
            this.MPHeaderLabel.TabIndex = 64;
            this.MPHeaderLabel.Text = "Header";
            // 
            // MPTime
            // 
            this.MPTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MPTime.Location = new System.Drawing.Point(173, 15);
            this.MPTime.Name = "MPTime";
            this.MPTime.Size = new System.Drawing.Size(70, 20);
            this.MPTime.TabIndex = 61;
            this.MPTime.TextChanged += new System.EventHandler(this.MPTime_TextChanged);
            // 
            // MPTimeLabel
            // 
            this.MPTimeLabel.AutoSize = true;
            this.MPTimeLabel.Location = new System.Drawing.Point(140, 18);
            this.MPTimeLabel.Name = "MPTimeLabel";
            this.MPTimeLabel.Size = new System.Drawing.Size(30, 13);
            this.MPTimeLabel.TabIndex = 62;
            this.MPTimeLabel.Text = "Time";
            // 
            // MPCRC
            // 
            this.MPCRC.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MPCRC.Location = new System.Drawing.Point(413, 15);
            this.MPCRC.Name = "MPCRC";
            this.MPCRC.Size = new System.Drawing.Size(70, 20);
            this.MPCRC.TabIndex = 59;
            this.MPCRC.TextChanged += new System.EventHandler(this.MPCRC_TextChanged);
            // 
            // MPCRCLabel
            // 
            this.MPCRCLabel.AutoSize = true;
            this.MPCRCLabel.Location = new System.Drawing.Point(380, 18);
            this.MPCRCLabel.Name = "MPCRCLabel";
            this.MPCRCLabel.Size = new System.Drawing.Size(29, 13);
            this.MPCRCLabel.TabIndex = 60;
            this.MPCRCLabel.Text = "CRC";
            // 
            // C37Sim
            // 
            this.AccessibleName = "C37Sim";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 233);
            this.Controls.Add(this.FOffset);
            this.Controls.Add(this.FracOffsetLabel);
            this.Controls.Add(this.TOffset);
            this.Controls.Add(this.InvalidTimeCheckBox);
            this.Controls.Add(this.TOffsetLabel);
            this.Controls.Add(this.TCPcheckBox);
            this.Controls.Add(this.PortNbr);
            this.Controls.Add(label2);
            this.Controls.Add(this.IPAdr);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(IPAdrLabel1);
            this.Controls.Add(this.FreqMaxLabel);
            this.Controls.Add(this.FreqMinLabel);
            this.Controls.Add(this.FreqLabel);
            this.Controls.Add(this.FreqTrackBar);
            this.Controls.Add(digitalLabel);
            this.Controls.Add(analogLabel);
            this.Controls.Add(phasorLabel);
            this.Controls.Add(this.ConfigChangedCheckBox);
            this.Controls.Add(this.NoSyncCheckBox);
            this.Controls.Add(this.PMUErrorCheckBox);
            this.Controls.Add(this.DataInvalidCheckBox);
            this.Controls.Add(this.PhasorPolarCheckBox);
            this.Controls.Add(this.PhasorCheckBox);
            this.Controls.Add(this.AnalogsCheckBox);
            this.Controls.Add(this.DFreqCheckBox);
            this.Controls.Add(this.FNomComboBox);
            this.Controls.Add(this.RepRateComboBox);
            this.Controls.Add(this.RepRateLabel);
            this.Controls.Add(this.TimeBase);
            this.Controls.Add(this.TimeBaseLabel);
            this.Controls.Add(this.FNomLabel);
            this.Controls.Add(this.PMU_ID);
            this.Controls.Add(this.PMUIDLabel);
            this.Controls.Add(this.PMUNameLabel);
            this.Controls.Add(this.PMUName);
            this.Controls.Add(this.StartButton);
            this.Controls.Add(this.DigitalGridView);
            this.Controls.Add(this.AnalogGridView);
            this.Controls.Add(this.PhasorGridView);
            this.Controls.Add(this.MPGroupLabel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MaximumSize = new System.Drawing.Size(554, 731);
            this.MinimumSize = new System.Drawing.Size(554, 260);
            this.Name = "C37Sim";
            this.Text = "C37Sim";
            ((System.ComponentModel.ISupportInitialize)(this.PhasorGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.phasorBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.phasor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AnalogGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.analogBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.analog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DigitalGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.digital)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FreqTrackBar)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.MPGroupLabel.ResumeLayout(false);
            this.MPGroupLabel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
