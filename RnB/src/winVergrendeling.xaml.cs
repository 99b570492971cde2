/*
 * A WPF dialog that locks or unlocks an IVergrendelbaar entity with a password. Assigning
 * VergrendelbareEntity picks the mode from the entity's IsVergrendeld flag and shows either the
 * lock panel or the unlock panel. The OK handler hashes the entered password and then either
 * stores the hash and saves the entity, or checks it against the stored hash and unlocks for this
 * session only or permanently. The window hides instead of closing, and the caller reads
 * MessageBoxResult afterwards: OK once a change went through, Cancel after the cancel button.
 */
using System;
using System.Windows;
using RnBCommon;

using SD.LLBLGen.Pro.ORMSupportClasses;

namespace RnB
{
    /// <summary>
    /// Interaction logic for winVergrendeling.xaml
    /// </summary>
    public partial class winVergrendeling : Window
    {
        public enum enmVergendelOptie
        {
            turnOn = 0,
            turnOff = 1
        }
       /// <summary>
       /// Must be set before the window is used, because VergrendelOptie and both handlers
       /// dereference it without a null check.
       /// </summary>
       private RnBCommon.IVergrendelbaar m_vergrendelbareEntity;
        private MessageBoxResult m_messageboxResult;

        
        /// <summary>
        /// A locked entity gives turnOff, so the unlock panel shows. Any other entity gives turnOn,
        /// whether or not it was unlocked for the session, so the password is set again.
        /// </summary>
        private enmVergendelOptie VergrendelOptie{
            get 
            {
                if (this.VergrendelbareEntity.IsVergrendeld)
                {
                    return enmVergendelOptie.turnOff;
                }
                else if (this.VergrendelbareEntity.SessieOntgrendeld)
                {
                    return enmVergendelOptie.turnOn;
                }
                else
                {
                    return enmVergendelOptie.turnOn;
                }
            }
        }

        public winVergrendeling()
            : base()
        {
            this.InitializeComponent();
        }


        public RnBCommon.IVergrendelbaar VergrendelbareEntity
        {
            get { return m_vergrendelbareEntity; }
            // Setting the entity immediately switches the panels, so the dialog matches the
            // entity's current lock state each time it is assigned.
            set
            {
                this.m_vergrendelbareEntity = value;
                this.SetControls();
            }
        }

        private void SetControls()
        {
            switch (VergrendelOptie)
            {
                case enmVergendelOptie.turnOn:
                    this.pnlVergrendel.Visibility = System.Windows.Visibility.Visible;
                    this.pnlOntgrendel.Visibility = Visibility.Collapsed;
                    break;
                case enmVergendelOptie.turnOff:
                    this.pnlVergrendel.Visibility = Visibility.Collapsed;
                    this.pnlOntgrendel.Visibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    throw new System.NotSupportedException("Onbekende vergrendeloptie");
            }
        }

        /// <summary>
        /// Before any button click this is MessageBoxResult.None, the enum's default.
        /// </summary>
        public MessageBoxResult MessageBoxResult
        {
            get { return m_messageboxResult;}
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strPasswordHash = "";

                //haal wachtwoord op en converteer naar md5 hash
                if (txtWachtwoord.Password == "")
                {
                    MessageBox.Show("Invoer wachtwoord is verplicht", "Vergrendeling", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                strPasswordHash = Common.GetMD5string(txtWachtwoord.Password);
                // Cancel is set first, so every early return below, such as a failed save or a
                // wrong password, leaves the result at Cancel while the window stays open.
                m_messageboxResult = MessageBoxResult.Cancel;

                //alles goed, wijzigingen doorvoeren
                switch (VergrendelOptie)
                {
                    case enmVergendelOptie.turnOn:
                        //sessie vergrendelde data wordt altijd opgeheven
                        this.VergrendelbareEntity.SessieOntgrendeld = false;
                        this.VergrendelbareEntity.PasswordHash = strPasswordHash;
                        string strResult;
                        Tasks.TaskMuteerData.Save((EntityBase)this.VergrendelbareEntity, false, out strResult);
                        if (!string.IsNullOrEmpty(strResult))
                        {
                            MessageBox.Show(strResult, "Vergrendeling", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            return;
                        }
                   
                        break;
                    case enmVergendelOptie.turnOff:
                        // The entered password is checked only by comparing its hash with the
                        // stored hash. A mismatch keeps the lock and the window.
                        if (VergrendelbareEntity.PasswordHash != strPasswordHash)
                        {
                            MessageBox.Show("Het wachtwoord is onjuist. Vergrendeling blijft van kracht.", "Vergrendeling", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            return;
                        }

                        // IsChecked is a nullable bool, so a null value makes .Value throw. That
                        // exception is caught below and shown.
                        if (radOntgrendelSessie.IsChecked.Value)
                        {
                            //alleen voor deze sessie ontgrendelen
                            this.VergrendelbareEntity.SessieOntgrendeld = true;
                            // The session unlock changes only the in-memory entity and saves
                            // nothing. The Cancel set here is replaced by OK after the switch, so
                            // the caller still sees OK.
                            m_messageboxResult = MessageBoxResult.Cancel;

 
                        }
                        else if (radOntgrendelDefinitief.IsChecked.Value)
                        {
                            //eerst temp vergrendel verwijderen
                            this.VergrendelbareEntity.SessieOntgrendeld = false;
                            // A permanent unlock clears both the session flag and the stored hash
                            // and saves them, so IsVergrendeld can be recomputed by whatever
                            // derives it from the stored hash.
                            this.VergrendelbareEntity.PasswordHash = null;
                            Tasks.TaskMuteerData.Save((EntityBase)VergrendelbareEntity, false, out strResult);
                            if (!string.IsNullOrEmpty(strResult))
                            {
                                MessageBox.Show(strResult, "Vergrendeling", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return;
                            }
                        }
                        else
                        {
                            throw new System.NotSupportedException("Geen ontgrendeloptie gekozen");
                        }
                        break;
                    default:
                        throw new System.NotSupportedException("Onbekende vergrendeloptie");
                }
                //eerst bevestigen als datatransacties zijn doorgtaan
                m_messageboxResult = MessageBoxResult.OK;
                // The result is set to OK just before hiding, only after every save above
                // succeeded. Hiding instead of closing keeps the window object alive so
                // MessageBoxResult can still be read.
                this.Hide();
            }
            catch (Exception ex)
            {
                // Every exception, including a failed save or the NotSupportedException for no
                // chosen option, shows as a message. The window stays open with the result at
                // Cancel.
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Cancel hides without touching the entity.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            m_messageboxResult = MessageBoxResult.Cancel;
            this.Hide();
        }

    }
}
