/*
 * Builds the tray icon's right-click menu and handles its items. "User Checks" opens a modal
 * checks form, and "Display Info" opens a modal status form, one at a time. "Exit" ends the
 * message loop, after which Program disposes the tray icon.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using BrasaToCommon;

using System.Resources;

namespace PeldeFenApplyCal
{   
    /// <summary>
    /// class to create the context menu for the tasktray app
    /// </summary>
    class ContextMenus
    {
        /// <summary>
        /// True while the status form is open, so a second click cannot open another copy of the
        /// dialog.
        /// </summary>
        private bool isAboutLoaded = false;

        /// <summary>
        /// Builds two actions, a separator and Exit, in that order; the caller attaches the
        /// returned strip to the NotifyIcon.
        /// </summary>
        public ContextMenuStrip Create()
        {
            // Add the default menu options.
            ContextMenuStrip menu = new ContextMenuStrip();
            ToolStripMenuItem item;


            // Display 

            item = new ToolStripMenuItem();
            item.Text = "User Checks";
            item.Click += new EventHandler(TG18_Click);
            item.Image = Properties.Resources.icons8_monitor_241;
            menu.Items.Add(item);

            // Display 
            item = new ToolStripMenuItem();
            item.Text = "Display Info";
            item.Click += new EventHandler(About_Click);
            item.Image = Properties.Resources.About;
            menu.Items.Add(item);



            // Separator.
            ToolStripSeparator sep = new ToolStripSeparator();
            menu.Items.Add(sep);

            // Exit.
            item = new ToolStripMenuItem();
            item.Text = "Exit";
            item.Click += new EventHandler(Exit_Click);
            item.Image = Properties.Resources.Exit;
            menu.Items.Add(item);

            return menu;
        }
        /// <summary>
        /// ShowDialog blocks until the form closes, and a form shown modally is not disposed on
        /// close, hence the explicit Dispose.
        /// </summary>
        private void TG18_Click(object sender, EventArgs e)
        {
            FormUserChecks formUserChecks = new FormUserChecks();
            formUserChecks.ShowDialog();
            formUserChecks.Dispose();
        }


        void About_Click(object sender, EventArgs e)
        {
            if (!isAboutLoaded)
            {
                isAboutLoaded = true;
                // The flag is cleared only after ShowDialog returns and the using block has
                // disposed the form.
                using (StatusForm statusForm = new StatusForm()) statusForm.ShowDialog();

                isAboutLoaded = false;
            }
        }
       

        private void Exit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
    }
}
