/*
 * Lists RP_FaceDetect rows whose time lies between two pickers, optionally only those flagged
 * IsReminder, in a read-only grid. Load builds the translated columns, putting the current
 * temperature unit in two headers, presets the range and runs the search at once. The search
 * button and Enter rerun it. Stored temperatures are treated as kelvin and shown in the current
 * unit.
 */
using System;
using System.Data;
using System.Windows.Forms;
using NORVAVAN.Utility;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 记录查询：列出两个时间之间的人脸测温记录（RP_FaceDetect），全部或仅报警。
    /// </summary>
    public class NORVAVANSearchForm : Form
    {
        private DateTimePicker dtpFrom, dtpTo;
        private CheckBox chkAlarmOnly;
        private Button btnSearch;
        private DataGridView dgvResult;

        /// <summary>
        /// 
        /// </summary>
        public NORVAVANSearchForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Today 00:00 to one minute from now, and lists them at once.
        /// </summary>
        private void NORVAVANSearchForm_Load(object sender, EventArgs e)
        {
            this.InitLanguage();
            string unit = "(" + NORVAVANTemperature.ToString(NORVAVANTemperature.Unit) + ")";
            dgvResult.Columns.Add("colHappenTime", "时间".Translate());
            dgvResult.Columns.Add("colFaceID", "人脸ID".Translate());
            dgvResult.Columns.Add("colTemperature", "温度".Translate() + unit);
            dgvResult.Columns.Add("colAlarmTemperature", "阈值".Translate() + unit);
            dgvResult.Columns.Add("colIsReminder", "报警".Translate());
            dgvResult.Columns.Add("colFilePath", "抓拍路径".Translate());
            dgvResult.Columns["colHappenTime"].Width = 200;
            dgvResult.Columns["colFilePath"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dtpFrom.Value = DateTime.Today;
            // The range ends one minute past now, so rows written in that minute still fall inside
            // it.
            dtpTo.Value = DateTime.Now.AddMinutes(1);
            // The columns are added first because every result row fills exactly these six.
            btnSearch_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// datetime() reads the stored DATETIME text whatever its separator or fraction.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Clearing first makes each search replace the previous list rather than append to it.
            dgvResult.Rows.Clear();
            using (IDbCommand command = NORVAVANGlobal.Connection.CreateCommand())
            {
                // BETWEEN includes both ends. @AlarmOnly 0 lets every row through and 1 keeps only
                // IsReminder = 1. Rows with the same time are ordered by ID.
                command.CommandText = "SELECT datetime(HappenTime), FaceID, CorrectedTemperature, AlarmTemperature, IsReminder, FilePath FROM RP_FaceDetect"
                    + " WHERE datetime(HappenTime) BETWEEN datetime(@From) AND datetime(@To) AND (@AlarmOnly = 0 OR IsReminder = 1) ORDER BY datetime(HappenTime), ID";
                // The bounds are sent in the same yyyy-MM-dd HH:mm:ss text layout that datetime()
                // produces, so the comparison lines up field by field.
                AddParameter(command, "@From", dtpFrom.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                AddParameter(command, "@To", dtpTo.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                AddParameter(command, "@AlarmOnly", chkAlarmOnly.Checked ? 1 : 0);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Values go in grid column order; IsReminder becomes a translated yes or
                        // no.
                        dgvResult.Rows.Add(reader[0], reader[1], ToText(reader[2]), ToText(reader[3]),
                            Convert.ToBoolean(reader[4]) ? "是".Translate() : "否".Translate(), reader[5]);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private static void AddParameter(IDbCommand command, string name, object value)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// 开尔文温度以当前单位与小数位显示
        /// </summary>
        private static string ToText(object kelvin)
        {
            // Example: a stored 310.15 becomes 37 in ℃, written with the configured number of
            // decimals.
            return NORVAVANDialogStyle.ToCurrent(Convert.ToSingle(kelvin)).ToString(NORVAVANTemperature.DecimalFormat);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 
        /// </summary>
        private DateTimePicker Picker(string name, string text, int x)
        {
            DateTimePicker dateTimePicker = NORVAVANDialogStyle.Row(this, new DateTimePicker(), name, text, x, 70, 230, 110);
            dateTimePicker.Format = DateTimePickerFormat.Custom;
            // Seconds are shown, matching the precision of the query bounds.
            dateTimePicker.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            return dateTimePicker;
        }

        /// <summary>
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            NORVAVANDialogStyle.Frame(this, "记录查询", 1100, 700, framed: true);
            dtpFrom = Picker("dtpFrom", "开始时间", 20);
            dtpTo = Picker("dtpTo", "结束时间", 400);
            chkAlarmOnly = NORVAVANDialogStyle.Check(this, "chkAlarmOnly", "仅报警", 780, 70);
            chkAlarmOnly.Width = 170;
            btnSearch = NORVAVANDialogStyle.Button(this, "btnSearch", "查询", 960, 65, 120, DialogResult.None);
            btnSearch.Click += new EventHandler(btnSearch_Click);
            dgvResult = NORVAVANDialogStyle.Add(this, new DataGridView(), "dgvResult", 20, 120, 1060);
            dgvResult.Height = 560;
            dgvResult.ReadOnly = true;
            dgvResult.AllowUserToAddRows = false;
            dgvResult.AllowUserToDeleteRows = false;
            dgvResult.RowHeadersVisible = false;
            dgvResult.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvResult.BackgroundColor = NORVAVANDialogStyle.ContentColor;
            this.AcceptButton = btnSearch;
            this.Name = "NORVAVANSearchForm";
            this.Load += new EventHandler(NORVAVANSearchForm_Load);
        }

        #endregion
    }
}
