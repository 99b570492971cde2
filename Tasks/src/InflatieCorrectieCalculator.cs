/*
 * Turns the yearly inflation percentages of a financial setting into fractions, then compounds
 * them into price factors between calendar years. The constructor rejects an empty inflation list
 * and fills a table of fractions. That table runs from the earliest given year to one year past
 * AanvangsjaarNcwcalc plus Common.ONEINDIGwaarde. Each percentage carries forward until the next
 * given year. The factor methods multiply (1 + fraction) for each year and throw when a year is
 * missing from the table.
 */
using ORMRAMING.EntityClasses;
using RnBCommon;
using System;
using System.Collections.Generic;

namespace Tasks
{
    public class InflatieCorrectieCalculator

    {
        private SettingFinancieelEntity m_settingFinancieel;
        private Dictionary<int, float> m_inflatieFracties;
        private GevAnaInfo? m_gevAnaInfo;

        public InflatieCorrectieCalculator(SettingFinancieelEntity settingFinan, GevAnaInfo? gevAnaInfo = null)
        {
            m_settingFinancieel = settingFinan;
            m_gevAnaInfo = gevAnaInfo;

            if (m_settingFinancieel.Inflatie == null || m_settingFinancieel.Inflatie.Count == 0)
            {
                throw new Exception("U heeft geen inflatiepercentages ingevoerd. Controleer uw invoer bij onderdeel '" + m_settingFinancieel.ToString() + "'.");
            }

            BuildInflatiefractieDictionary();
        }

        private void BuildInflatiefractieDictionary()
        {
            m_inflatieFracties = new Dictionary<int, float>();

            SortedDictionary<int, float> sortedInflatiePercentages = new SortedDictionary<int, float>();
            // When deltaInfl has a value, it is added to every percentage before the division by
            // 100. For example, 2 plus 0.5 gives 2.5%.
            if( m_gevAnaInfo != null && m_gevAnaInfo.Value.deltaInfl != null)
            {
                foreach (InflatieEntity inflatieEntity in m_settingFinancieel.Inflatie)
                {
                    // SortedDictionary.Add throws if two entries share the same KalJaarVanaf.
                    sortedInflatiePercentages.Add(inflatieEntity.KalJaarVanaf, inflatieEntity.InflatiePerc + m_gevAnaInfo.Value.deltaInfl.Value);
                }
            }
            else
            {
                foreach (InflatieEntity inflatieEntity in m_settingFinancieel.Inflatie)
                {
                    sortedInflatiePercentages.Add(inflatieEntity.KalJaarVanaf, inflatieEntity.InflatiePerc);
                }
            }


            float laatsteInflatiefractie = 0;

            int startPeriode = 0;
            // The first key of the sorted dictionary is the earliest given year, so no year before
            // it gets a table entry.
            foreach (int jaarVanaf in sortedInflatiePercentages.Keys)
            {
                startPeriode = jaarVanaf;
                break;
            }


            int einddatum = m_settingFinancieel.AanvangsjaarNcwcalc + Common.ONEINDIGwaarde;

            for (int jaar = startPeriode; jaar <= einddatum + 1; jaar++)
            {
                if (sortedInflatiePercentages.ContainsKey(jaar))
                {
                    // For example, entries 2020:2 and 2023:3 give 0.02 for 2020 through 2022, and
                    // 0.03 from 2023 onward.
                    laatsteInflatiefractie = sortedInflatiePercentages[jaar] / 100;
                }
                m_inflatieFracties.Add(jaar, laatsteInflatiefractie);
            }
        }

        public double GetInflCorrFactorJaarPPnaarJaarAN()
        {
            return GetInflatiefactor(m_settingFinancieel.JaarPrijspeil, m_settingFinancieel.AanvangsjaarNcwcalc);
        }

        public double GetInflatiefactor(int kalJaar0, int kalJaar1)
        {
            if (kalJaar0 > kalJaar1)
            {
                // Going backwards in time returns the inverse of the forward factor.
                return 1 / GetInflatiefactor(kalJaar1, kalJaar0);
            }

            double inflatiefactor = 1;

            // The end year is excluded. With 0.02 for 2020 and 2021, the factor from 2020 to 2022
            // is 1.02 × 1.02 = 1.0404, and equal years give 1.
            for (int kalJaar = kalJaar0; kalJaar < kalJaar1; kalJaar++)
            {
                inflatiefactor *= (1 + GetInflatieInKalJaar(kalJaar));
            }

            return inflatiefactor;
        }

        public double GetInflatiefactorInclHalfjaarcorr(int jaarUitgave)
        {
            double inflatiefactor = 1;

            // If jaarUitgave is not after JaarPrijspeil, this loop does nothing and only the
            // partial-year term below applies.
            for (int kalJaar = m_settingFinancieel.JaarPrijspeil; kalJaar < jaarUitgave; kalJaar++)
            {
                inflatiefactor *= (1 + GetInflatieInKalJaar(kalJaar));
            }

            // The expense year's own inflation counts only partly, raised to the power
            // Common.constHALFJAAR.
            inflatiefactor *= Math.Pow((1 + GetInflatieInKalJaar(jaarUitgave)), Common.constHALFJAAR);

            return inflatiefactor;
        }

        public float GetInflatieInKalJaar(int kalJaar)
        {
            float fractie;
            if (!m_inflatieFracties.TryGetValue(kalJaar, out fractie))
            {
                throw new Exception("Het inflatie-percentage voor kalenderjaar " + kalJaar + " kon niet vastgesteld worden. Controleer de door u ingevoerde inflatie-percentages");
            }

            return fractie;
        }

    }
}
