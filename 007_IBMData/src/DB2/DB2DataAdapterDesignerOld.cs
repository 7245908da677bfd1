/*
 * Provides a design-time designer for a DB2 data adapter component that offers three context
 * verbs. The verb collection is built on the first read of Verbs and cached in a field. Each
 * verb's handler shows a message box captioned with the designer's name and titled with that
 * handler's name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace IBM.Data.DB2
{
    class DB2DataAdapterDesignerOld :	ComponentDesigner
    {
        override public void Initialize(IComponent component) 
        {
            base.Initialize (component);
        }
        public override DesignerVerbCollection Verbs
        {
            get
            {
                // Built only on the first access, so later reads return the same cached collection
                // and each handler is wired once.
                if (m_verbs == null)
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
            // The cast throws InvalidCastException if this designer is attached to a component
            // that is not a DB2DataAdapter.
            DB2DataAdapter adapter = (DB2DataAdapter)this.Component;
            MessageBox.Show("OnConfigureAdapter", "DB2DataAdapterDesigner");
        }
        private void OnGenerateDataset(object sender, EventArgs e)
        {
            MessageBox.Show("OnGenerateDataset", "DB2DataAdapterDesigner");
        }
        private void OnPreviewData(object sender, EventArgs e)
        {
            DB2DataAdapter adapter = (DB2DataAdapter)this.Component;
            MessageBox.Show("OnPreviewData", "DB2DataAdapterDesigner");
        }
        private DesignerVerbCollection m_verbs = null;
    }
}
