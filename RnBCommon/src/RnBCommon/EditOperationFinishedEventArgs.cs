using System;

namespace RnBCommon
{
    /// <summary>
    /// Each value pairs an operation (update, insert or delete) with whether its data was persisted
    /// or rolled back.
    /// </summary>
    public enum enmEditOperationOutcome
    {
        /// <summary>
        /// Current instance has been updated and the data has been persisted
        /// to the database.
        /// </summary>
        UpdatePersisted,
        /// <summary>
        /// Current instance couldn't be updated and the data has been rolled back
        /// </summary>
        UpdateRolledBack,
        /// <summary>
        /// Current instance has been inserted and the data has been persisted
        /// to the database.
        /// </summary>
        InsertPersisted,
        /// <summary>
        /// Insert of current instance couldn't be completed and the data has been rolled back
        /// </summary>
        InsertRolledBack,
        /// <summary>
        /// Current instance has been deleted and the data has been persisted
        /// to the database.
        /// </summary>
        DeletePersisted
    }

    /// <summary>
    /// This event indicates whether a current instance has been persisted to the
    /// database or rolled back. 
    /// </summary>
    public class EditOperationFinishedEventArgs : EventArgs
    {
        /// <summary>
        /// Set by the constructor but still writable through EditOperationOutcome, so one event
        /// handler can change the outcome that later subscribers see.
        /// </summary>
        private enmEditOperationOutcome m_editOperationOutcome;

        /// <summary>
        /// Default constructor
        /// </summary>
        public EditOperationFinishedEventArgs(enmEditOperationOutcome editOperationOutcome)
        {
            m_editOperationOutcome = editOperationOutcome;
        }

        /// <summary>
        /// Returns or sets the outcome of an edit operation performed to a current instance.
        /// </summary>
        public enmEditOperationOutcome EditOperationOutcome { get { return m_editOperationOutcome; 
            } set { m_editOperationOutcome = value; } }
    }
}
