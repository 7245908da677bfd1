using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace IBM.Data.DB2
{
    /// <summary>
    /// This is a sample control class that derives from RichTextBox and highlights
    /// DB2 SQL keywords.  For a real IDE this would likely need to be tokenized for
    /// syntax highlighting, etc.
    /// </summary>
    public class SQLISenseCtrl : System.Windows.Forms.RichTextBox
    {
        /// <summary>
        /// The menu items are kept as fields so that the popup handler can enable or disable them
        /// each time the menu opens.
        /// </summary>
        private System.Windows.Forms.ContextMenu m_contextMenu;
        private System.Windows.Forms.MenuItem m_copyMenuItem;
        private System.Windows.Forms.MenuItem m_cutMenuItem;
        private System.Windows.Forms.MenuItem m_pasteMenuItem;

        // In the real world, sql reserved words would be come from the DB2
        // llist reserved words API.
        private static string[] m_sqlKeyWords = {"ALL", "AND", "AS", "ASC", "BEGIN",
            "BLOB", "BY", "CALL", "CHAR",
            "CHARACTER", "CHECK", "COMMIT", "CONCAT",
            "CREATE", "CURRENT", "DATABASE", "DATE",
            "DECIMAL", "DEFAULT", "DELETE", "DESC",
            "DISTINCT", "DROP", "ENCRYPT", "ENCRYPTION",
            "EXPLAIN", "FETCH", "FOR", "FOREIGN",
            "FROM", "GRANT", "GROUP", "IN", "INDEX",
            "INSERT", "INT", "INTEGER", "INTO", "IS",
            "KEY", "LIKE", "LIMIT", "NEW", "NOT", 
            "NULL", "OF", "ON", "ONLY", "OR", "ORDER",
            "PRIMARY", "QUERYNO", "READ", "REFERENCES",
            "REORG", "REVOKE", "ROLLBACK", "SELECT",
            "SET", "SMALLINT", "TABLE", "TIME",
            "TIMESTAMP", "TO", "TRANSACTION", "UPDATE",
            "USING", "VALUES", "VARCHAR", "WHERE", "WITH"};

        /// <summary>
        /// The same font is assigned to Font and SelectionFont in InitializeComponent, so text
        /// typed at the caret matches the text already in the box.
        /// </summary>
        Font m_textFont = new System.Drawing.Font("Helvetica", 12, FontStyle.Regular, GraphicsUnit.Point, 
                                                  ((System.Byte)(0)));
        /// <summary>
        /// This stays null because nothing adds to it. Dispose checks for that.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Default constructor for the DB2 SQL IntelliSense control.
        /// </summary>
        public SQLISenseCtrl()
        {
            // Default constructor to initialize the control
            InitializeComponent();
        }

        /// <summary>
        /// Popup handler for the context menu.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void ContextMenu_Popup(object sender, System.EventArgs e)
        {
            // The clipboard is read each time the menu opens, so the Paste item reflects text
            // copied from other applications since the last popup.
            IDataObject iData = Clipboard.GetDataObject();

            // Check For Paste
            if( iData.GetDataPresent(DataFormats.Text))
                m_pasteMenuItem.Enabled=true;
            else
                m_pasteMenuItem.Enabled=false;

            // Check For Cut & Copy
            if (SelectionLength==0)
            {
                // With no selection there is nothing to cut or copy, so both items are greyed out
                // rather than left to do nothing.
                m_cutMenuItem.Enabled=false;
                m_copyMenuItem.Enabled=false;
            }
            else
            {
                m_cutMenuItem.Enabled=true;
                m_copyMenuItem.Enabled=true;
            }
        }

        /// <summary>
        /// Menu Item handler for the Copy Menu.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void CopyMenuItem_Click(object sender, System.EventArgs e)
        {
            Copy();
        }

        /// <summary>
        /// Menu Item handler for the Cut Menu.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void CutMenuItem_Click(object sender, System.EventArgs e)
        {
            Cut();
        }

        /// <summary>
        /// Menu Item handler for the Paste Menu.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void PasteMenuItem_Click(object sender, System.EventArgs e)
        {
            Paste();
        }

        /// <summary>
        /// Cleans up any resources used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed children are released only on an explicit Dispose. On the finalizer path
            // only the base class cleans up.
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Component Initializations.
        /// </summary>
        private void InitializeComponent()
        {
            // Default to the default size.
            this.Size = new System.Drawing.Size(350,300);

            // Wire the Text Changed Event
            this.TextChanged += new System.EventHandler(this.SQLISense_TextChanged);

            // Font initializations
            this.Font = m_textFont;
            this.SelectionFont = m_textFont;

            // Context Menu Initializations
            m_contextMenu = new System.Windows.Forms.ContextMenu();
            m_copyMenuItem = new System.Windows.Forms.MenuItem();
            m_cutMenuItem = new System.Windows.Forms.MenuItem();
            m_pasteMenuItem = new System.Windows.Forms.MenuItem();
            // 
            // m_contextMenu
            //
            m_contextMenu.MenuItems.AddRange(
                new System.Windows.Forms.MenuItem[] {m_copyMenuItem, m_cutMenuItem, m_pasteMenuItem});
            // 
            // m_copyMenuItem
            //
            m_copyMenuItem.Index = 0;
            m_copyMenuItem.Text = "Copy";
            m_copyMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
            // 
            // m_cutMenuItem
            // 
            m_cutMenuItem.Index = 1;
            m_cutMenuItem.Text = "Cut";
            m_cutMenuItem.Click += new System.EventHandler(this.CutMenuItem_Click);
            // 
            // m_pasteMenuItem
            //
            m_pasteMenuItem.Index = 2;
            m_pasteMenuItem.Text = "Paste";
            m_pasteMenuItem.Click += new System.EventHandler(this.PasteMenuItem_Click);
            //
            // Add the popup event, but it must invoked after the menu items are created..
            //
            m_contextMenu.Popup += new EventHandler(ContextMenu_Popup);
            this.ContextMenu = m_contextMenu;

        }

        // Used to lock the window to avoid flicker
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool LockWindowUpdate(IntPtr hWnd);

        /// <summary>
        /// Catches the SQLISense Text Changed event to check for new keywords.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">Event arguments.</param>
        private void SQLISense_TextChanged(object sender, System.EventArgs e)
        {
            // Detect moves the selection once for every word. Locking window updates stops each of
            // those moves from repainting, and passing zero afterwards releases the lock and lets
            // the final state draw once.
            LockWindowUpdate(this.Handle);
            Detect();
            LockWindowUpdate((System.IntPtr)0);
        }

        /// <summary>
        /// Detects whether keyword has been entered
        /// </summary>
        private void Detect()
        {
            // This is the search cursor into Text. It only moves forward, so a word that appears
            // several times is matched at each occurrence in turn instead of always at the first.
            int startIndex = 0;

            // Get all the text and set various indexed.
            string[] words = this.Text.Split(null);
            // Split(null) splits on any whitespace, and neighbouring separators give empty
            // entries. For "A  B" the result is "A", "", "B"; the empty entry is skipped below.
            int total = words.Length;
            // The caret is saved because colouring moves the selection over every word. It is put
            // back at the end so typing carries on where the user was.
            int selectionStart = this.SelectionStart;

            // Go through all the words.
            for ( int i = 0; i < total; i++)
            {
                string str = words[i];
                // Upper-casing lets "select" and "Select" match the upper-case entries in the
                // keyword list.
                string strUC = str.ToUpper().Trim();

                if (strUC != String.Empty)
                {
                    // The search uses the original token, not the upper-cased one, so the match
                    // lines up with the characters actually in the box.
                    startIndex = this.Text.IndexOf( str, startIndex);

                    // Designed for speed, I did not use the virtual Text.Length property
                    int length = strUC.Length;

                    // Next we'll set the start of our selection in the RichTextBox to
                    // the position that we found our word in the text. 
                    this.SelectionStart = startIndex;

                    // Now we'll set the length of our selection to the
                    // length of the word we found.
                    this.SelectionLength = length;

                    // Now we need to check if the word we found was a keyword and
                    // color it accordingly
                    if (IsKeyWord( strUC))
                        this.SelectionColor = Color.Blue;
                    else
                        this.SelectionColor = Color.Black;

                    // Lastly we need to move our starting index to the end of
                    // the word we worked with.
                    startIndex += length;
                }

                // this.Text.Length is a virtual property and is not O(1)
                this.SelectionStart =  this.Text.Length;
                // The selection is collapsed after each word so that no word stays selected
                // between iterations.
                this.SelectionLength = 0;
            }

            // The colour is reset to black at the caret so that new typing does not inherit blue
            // from a keyword just coloured.
            this.SelectionColor = Color.Black;
            this.SelectionStart = selectionStart;
            this.SelectionLength = 0;
        }

        /// <summary>
        /// binary search on the string check to see if this is a keyword
        /// </summary>
        /// <param name="str">string to check</param>
        /// <returns>bool if is a keyword or not</returns>
        private bool IsKeyWord(string str)
        {
            // This is a standard binary search on the inclusive range first..last. An empty
            // keyword list gives last = -1, and the method returns false at once.
            int first = 0;
            int last = m_sqlKeyWords.Length -1 ;
            int result = 0;

            while (first <= last)
            {
                // Shifting right by one halves the sum. For first 0 and last 70 the middle is 35.
                int middle = (first + last) >> 1;
                // string.Compare uses the current culture, which is why the keyword array has to
                // be sorted by this same comparison.
                result = string.Compare(str, m_sqlKeyWords[middle]);

                if (result < 0)
                    last = middle - 1;
                else if (result > 0)
                    first = middle + 1;
                else
                    return true;
            }

            return false;
        }
    }
}
