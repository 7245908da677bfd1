/*
 * Supplies a design-time designer for a component that adds three menu verbs, each of whose
 * handlers only shows a message box naming itself. The verb collection is built on the first read
 * of Verbs and then reused.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace IBM.Data.DB2
{
  internal class DB2DataAdapterDesignerOld : ComponentDesigner
  {

    public override void Initialize(IComponent component)
    {
      base.Initialize(component);
    }

    private DesignerVerbCollection m_verbs = null;
    public override DesignerVerbCollection Verbs
    { 
      get  
      {
        // Building the collection only while the field is null means every later read returns the
        // same three verbs instead of adding duplicates.
        if(null == m_verbs)
        {
          m_verbs = new DesignerVerbCollection();
          m_verbs.Add(new DesignerVerb("Configure Data Adapter...", new EventHandler(OnConfigureAdapter)));
          m_verbs.Add(new DesignerVerb("Generate Dataset ...", new EventHandler(OnGenerateDataset)));
          m_verbs.Add(new DesignerVerb("Preview Data...", new EventHandler(OnPreviewData)));
        }
        return m_verbs;
      }
    }


    private void OnConfigureAdapter(object sender, EventArgs e)
    {
      // The cast throws InvalidCastException when the designed component is not a DB2DataAdapter.
      DB2DataAdapter adapter = (DB2DataAdapter) this.Component;
      System.Windows.Forms.MessageBox.Show("OnConfigureAdapter", "DB2DataAdapterDesigner");
    }

    private void OnGenerateDataset(object sender, EventArgs e)
    {
      System.Windows.Forms.MessageBox.Show("OnGenerateDataset", "DB2DataAdapterDesigner");
    }

    private void OnPreviewData(object sender, EventArgs e)
    {
      DB2DataAdapter adapter = (DB2DataAdapter) this.Component;
      System.Windows.Forms.MessageBox.Show("OnPreviewData", "DB2DataAdapterDesigner");
    }

  }
}
