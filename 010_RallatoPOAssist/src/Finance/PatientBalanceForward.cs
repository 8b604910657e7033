using System;

using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.PORep.Progress;

namespace Rallato.POAssist.Finance
{
    /// <summary>
    /// All records are read once in the constructor, so totals reflect data as of construction.
    /// Construct a new instance to pick up later changes.
    /// </summary>
    public class PatientBalanceForward
    {
        private int m_patId;
        private int m_guarId;

        private EntityCollection m_InitBalanceCollection;
        private EntityCollection m_completedProceduresCollection;
        private EntityCollection m_adjustmentCollection;
        private EntityCollection m_paymentCollection;
        private EntityCollection m_specialAdjCollection;
        private EntityCollection m_chargesCollection;
        private EntityCollection m_insPaymentsCollection;


        /// <summary>
        /// PatientBalanceForward class constructor.  The object stores a collection of 
        /// finance objects (max. 7 different finance types) and process even queries.
        /// Had 7 db queries (one per entity) been made for every patient, then the system
        /// will be doing 1000's of db query. By grabbing and storing these data, once
        /// on the server, all other aspects of PatientBalanceForward class methods
        /// are to process the data, not query for data from the db.
        /// </summary>
        /// <param name="patId"></param>
        /// <param name="guarId"></param>
        public PatientBalanceForward(int patId, int guarId)
        {
            this.m_patId = patId;
            this.m_guarId = guarId;
            this.m_InitBalanceCollection = null;

            this.LoadPatientData();
        }

        /// <summary>
        /// Load all finance records based on PatId and GuarId.
        /// </summary>
        private void LoadPatientData()
        {
            // get a manager
            Manager mgr = new Manager();
            // A freshly constructed object is never null, so this early return never happens.
            if (mgr == null)
                return;

            Connection conn = mgr.CreateConnection();

            // Select all statement to beginning balance entity
            this.m_InitBalanceCollection = BalInitRecord.LoadByPatIdEx(conn, this.m_guarId);

            // Select all statement to completed procedures
            this.m_completedProceduresCollection = ProcedureRecord.LoadByChartStatusForPatient(conn, this.m_patId, EChartStatus.Complete);
            
            // Select all statement to adjustments entity
            this.m_adjustmentCollection = AdjustmentRecord.LoadByPatIdEx(conn, this.m_guarId);

            // Select all statement to payments entity
            this.m_paymentCollection = PaymentRecord.LoadByPatIdEx(conn, this.m_guarId);

            // Select all statement to SpecialAdjRecord entity
            this.m_specialAdjCollection = SpecialAdjRecord.LoadByPatIdEx(conn, this.m_patId);

            // Select all statement to ChargesRecord entity
            this.m_chargesCollection = ChargesRecord.LoadByPatIdEx(conn, this.m_patId);

            // Select all statement to InsPaymentRecord entity
            this.m_insPaymentsCollection = InsPaymentRecord.LoadByPatIdEx(conn, this.m_patId);
        }


        /// <summary>
        /// GetPatBalanceForwardByDate
        /// </summary>
        /// <param name="cutoffDate"></param>
        /// <returns></returns>
        public decimal GetPatBalanceForwardByDate(DateTime cutoffDate)
        {
            // This is a straight sum of all seven totals, so credits are expected to carry their
            // own sign. The result includes entries dated on the cutoff day itself.
            decimal bfTotal = new decimal(0);

            bfTotal = bfTotal + GetInitBalance(cutoffDate);

            bfTotal = bfTotal + GetCompletedProcedures(cutoffDate);

            bfTotal = bfTotal + GetAdjustment(cutoffDate);

            bfTotal = bfTotal + GetPayment(cutoffDate);

            bfTotal = bfTotal + GetSpecialAdj(cutoffDate);

            bfTotal = bfTotal + GetCharges(cutoffDate);

            bfTotal = bfTotal + GetInsPayments(cutoffDate);

            return bfTotal;
        }


        /// <summary>
        /// GetInitBalance
        /// </summary>
        /// <param name="cutoffDate"></param>
        /// <returns></returns>
        private decimal GetInitBalance(DateTime cutoffDate)
        {
            decimal bfTotal = new decimal(0);

            foreach (BalInitRecord entity in this.m_InitBalanceCollection)
            {
                // Initial balances on the guarantor account are counted only for rows belonging to
                // this patient.
                if ((entity.PatId == this.m_patId) && (entity.Date <= cutoffDate))
                    bfTotal = bfTotal + entity.TotalAmount;
            }

            return bfTotal;
        }


        /// <summary>
        /// GetCompletedProcedures
        /// </summary>
        /// <param name="cutoffDate"></param>
        /// <returns></returns>
        private decimal GetCompletedProcedures(DateTime cutoffDate)
        {
            decimal bfTotal = new decimal(0);

            foreach (ProcedureRecord entity in this.m_completedProceduresCollection)
            {
                if (entity.Date <= cutoffDate)
                    bfTotal = bfTotal + entity.Amount;
            }

            return bfTotal;
        }


        /// <summary>
        /// GetAdjustment
        /// </summary>
        /// <param name="cutoffDate"></param>
        /// <returns></returns>
        private decimal GetAdjustment(DateTime cutoffDate)
        {
            decimal bfTotal = new decimal(0);

            foreach (AdjustmentRecord entity in this.m_adjustmentCollection)
            {
                if (entity.Date <= cutoffDate)
                {
                    // Rows linked to this patient count. Unlinked rows (link 0) count only when
                    // this patient is the guarantor. Example: patient 7 with guarantor 7 gets
                    // every unlinked adjustment, while dependant 8 gets only rows linked to 8.
                    if (entity.PayAdjustPatId == this.m_patId || (entity.GuarId == this.m_patId && entity.PayAdjustPatId == 0))
                        bfTotal = bfTotal + entity.Amount;
                }
            }

            return bfTotal;
        }


        /// <summary>
        /// GetPayment
        /// </summary>
        /// <param name="cutoffDate"></param>
        /// <returns></returns>
        private decimal GetPayment(DateTime cutoffDate)
        {
            decimal bfTotal = new decimal(0);

            foreach (PaymentRecord entity in this.m_paymentCollection)
            {
                if (entity.Date <= cutoffDate)
                {
                    // Payments follow the same rule as adjustments: linked rows, or unlinked rows
                    // when this patient is the guarantor.
                    if (entity.PatientPaymentLink == this.m_patId || (entity.GuarId == this.m_patId && entity.PatientPaymentLink == 0))
                        bfTotal = bfTotal + entity.Amount;
                }
            }


            return bfTotal;
        }


        /// <summary>
        /// GetSpecialAdj
        /// </summary>
        /// <param name="cutoffDate"></param>
        /// <returns></returns>
        private decimal GetSpecialAdj(DateTime cutoffDate)
        {
            decimal bfTotal = new decimal(0);

            foreach (SpecialAdjRecord entity in this.m_specialAdjCollection)
            {
                if (entity.Date <= cutoffDate)
                    bfTotal = bfTotal + entity.Amount;
            }


            return bfTotal;
        }


        /// <summary>
        /// GetCharges
        /// </summary>
        /// <param name="cutoffDate"></param>
        /// <returns></returns>
        private decimal GetCharges(DateTime cutoffDate)
        {
            decimal bfTotal = new decimal(0);

            foreach (ChargesRecord entity in this.m_chargesCollection)
            {
                if (entity.Date <= cutoffDate)
                    bfTotal = bfTotal + entity.Amount;
            }
            return bfTotal;
        }


        /// <summary>
        /// GetInsPayments
        /// </summary>
        /// <param name="cutoffDate"></param>
        /// <returns></returns>
        private decimal GetInsPayments(DateTime cutoffDate)
        {
            decimal bfTotal = new decimal(0);

            foreach (InsPaymentRecord entity in this.m_insPaymentsCollection)
            {
                if (entity.Date <= cutoffDate)
                    bfTotal = bfTotal + entity.Amount;
            }
            
            return bfTotal;
        }
    }
}
