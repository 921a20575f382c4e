using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvaTia.Models
{
    /// <summary>
    /// Works out a plan month by month from its start (today when the plan has no date yet) for
    /// its whole period. A Monthly plan deposits the instalment every month, a Yearly plan in
    /// months 0, 12, 24, ...; each month earns simple interest on the capital deposited so far at
    /// a twelfth of the yearly rate.
    /// </summary>
    public class CalculationService
    {
        private readonly Investment _investment;

        public CalculationService(Investment investment)
        {
            _investment = investment;
        }

        public CalculationOutput Calculate()
        {
            List<EarnedInterest> rows = GetRows();
            return new CalculationOutput
            {
                InvestmentPlan = _investment.InvestmentPlan,
                InvestmentPeriod = _investment.InvestmentPeriod,
                DepositAmount = _investment.DepositAmount,
                YearlyInterestRate = _investment.YearlyInterestRate,
                WithdrawalSchedule = _investment.WithdrawalSchedule,
                NomineeName = _investment.NomineeName,
                EarnedInterests = rows,
                MaturityWithdrawal = new MaturityWithdrawal
                {
                    Amount = rows.Sum(o => o.DepositAmount + o.InterestAmount),
                    MaturityDate = GetStartDate().AddYears(_investment.InvestmentPeriod).ToUniversalTime(),
                    POR = _investment.YearlyInterestRate
                }
            };
        }

        /// <summary>
        /// The months dated up to now, with the sum of their interest.
        /// </summary>
        public InterestSchedule GetInterestSchedule()
        {
            var schedule = new InterestSchedule();
            foreach (EarnedInterest row in GetRows().Where(o => o.DepositDate.ToUniversalTime() <= DateTime.UtcNow))
            {
                schedule.Items.Add(new InterestScheduleItem { Date = row.DepositDate, Amount = row.InterestAmount });
                schedule.AccumulatedInterest += row.InterestAmount;
            }
            return schedule;
        }

        private DateTime GetStartDate()
        {
            return _investment.InvestmentDate == default(DateTime) ? DateTime.Today : _investment.InvestmentDate;
        }

        private List<EarnedInterest> GetRows()
        {
            DateTime start = GetStartDate();
            decimal capital = 0;
            var rows = new List<EarnedInterest>();
            for (int month = 0; month < 12 * _investment.InvestmentPeriod; month++)
            {
                decimal deposit = _investment.InvestmentPlan == InvestmentPlan.Monthly || month % 12 == 0 ? _investment.DepositAmount : 0;
                capital += deposit;
                rows.Add(new EarnedInterest
                {
                    DepositDate = start.AddMonths(month),
                    DepositAmount = deposit,
                    InterestAmount = capital * _investment.YearlyInterestRate / 100 / 12
                });
            }
            return rows;
        }
    }
}
