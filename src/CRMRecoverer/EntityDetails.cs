using System.Collections.Generic;
using System.Windows.Forms;

namespace CRMRecoverer
{
    /// <summary>
    /// Lists the former values of a deleted record, one {label, value} pair a row.
    /// </summary>
    public partial class EntityDetails : Form
    {
        public EntityDetails(List<string[]> tuples)
        {
            InitializeComponent();
            foreach (string[] tuple in tuples)
            {
                GVdetails.Rows.Add(tuple[0], tuple[1]);
            }
        }
    }
}
