using System;
using System.Collections.Generic;
using System.Linq;

namespace LorreRex
{
    /// <summary>
    /// Running totals and counts gathered from one input file per record type.
    /// </summary>
    public class IRASFile
    {
        //default
        public int NoOfRecord { get; set; }               //all count
        /// <summary>
        /// IDs of every person seen, used to count and check the records.
        /// </summary>
        public List<string> PersonList { get; set; }      //all person Id/FIN

        //IR8A
        public double IR8ATotalAmount { get; set; }       //all amount
        public double IR8ASalary { get; set; }
        public double IR8ABonus { get; set; }
        public double IR8ADirectorFees { get; set; }
        public double IR8AOtherAmount { get; set; }
        public double IR8AExemptIncome { get; set; }
        public double IR8ATaxBornByER { get; set; }
        public double IR8ATaxBornByEE { get; set; }

        //IR8S
        public double IR8ADonation { get; set; }          //sum of possitive amount

        //IR8A + IR8S
        public double IR8ACPF { get; set; }               //sum of possitive amount
        public double IR8AInsurance { get; set; }         //sum of possitive amount
        public double IR8AMBF { get; set; }               //sum of possitive amount

        //A8B
        public double A8BSecANotQuaExemESOPAftAmt { get; set; }    //sum of Amt after option for Sec A Not Qua ESOP
        public double A8BSecANotQuaExemESOPBefAmt { get; set; }    //sum of Amt before option for Sec A Not Qua ESOP
        public double A8BSecAGainESOPAftAmt { get; set; }          //sum of Amt after option for Sec A Gain from ESOP
        public double A8BSecAGainESOPBefAmt { get; set; }          //sum of Amt before option for Sec A Gain from ESOP

        public double A8BSecBQuaExemESOPAftAmt { get; set; }       //sum of Amt after option for Sec B QuaExem ESOP
        public double A8BSecBQuaExemESOPBefAmt { get; set; }       //sum of Amt before option for Sec B QuaExem ESOP
        public double A8BSecBNotQuaExemESOPAftAmt { get; set; }    //sum of Amt after option for Sec B Not Qua ESOP
        public double A8BSecBNotQuaExemESOPBefAmt { get; set; }    //sum of Amt before option for Sec B Not Qua ESOP
        public double A8BSecBGainESOPAftAmt { get; set; }          //sum of Amt after option for Sec B Gain from ESOP
        public double A8BSecBGainESOPBefAmt { get; set; }          //sum of Amt before option for Sec B Gain from ESOP

        public double A8BSecCQuaExemESOPAftAmt { get; set; }       //sum of Amt after option for Sec C QuaExem ESOP
        public double A8BSecCQuaExemESOPBefAmt { get; set; }       //sum of Amt before option for Sec C QuaExem ESOP
        public double A8BSecCNotQuaExemESOPAftAmt { get; set; }    //sum of Amt after option for Sec C Not Qua ESOP
        public double A8BSecCNotQuaExemESOPBefAmt { get; set; }    //sum of Amt before option for Sec C Not Qua ESOP
        public double A8BSecCGainESOPAftAmt { get; set; }          //sum of Amt after option for Sec C Gain from ESOP
        public double A8BSecCGainESOPBefAmt { get; set; }          //sum of Amt before option for Sec C Gain from ESOP

        public double A8BSecDQuaExemESOPAftAmt { get; set; }       //sum of Amt after option for Sec D QuaExem ESOP
        public double A8BSecDQuaExemESOPBefAmt { get; set; }       //sum of Amt before option for Sec D QuaExem ESOP
        public double A8BSecDNotQuaExemESOPAftAmt { get; set; }    //sum of Amt after option for Sec D Not Qua ESOP
        public double A8BSecDNotQuaExemESOPBefAmt { get; set; }    //sum of Amt before option for Sec D Not Qua ESOP
        public double A8BSecDGainESOPAftAmt { get; set; }          //sum of Amt after option for Sec D Gain from ESOP
        public double A8BSecDGainESOPBefAmt { get; set; }          //sum of Amt before option for Sec D Gain from ESOP

        public double A8BTotalNotQuaExemESOPAftAmt { get; set; }    //sum of Amt after option for Total of Section A, B, C and D Not Qua ESOP
        public double A8BTotalNotQuaExemESOPBefAmt { get; set; }    //sum of Amt before option for Total of Section A, B, C and D Not Qua ESOP
        public double A8BTotalGainESOPAftAmt { get; set; }          //sum of Amt after option for Total of Section A, B, C and D Gain from ESOP
        public double A8BTotalGainESOPBefAmt { get; set; }          //sum of Amt before option for Total of Section A, B, C and D Gain from ESOP

        public IRASFile(String recordType)
        {


            PersonList = new List<String>();
            NoOfRecord = 0;
            IR8ATotalAmount = 0; ;
            IR8ASalary = 0;
            IR8ABonus = 0;
            IR8ADirectorFees = 0;
            IR8AOtherAmount = 0;
            IR8AExemptIncome = 0;
            IR8ATaxBornByER = 0;
            IR8ATaxBornByEE = 0;
            IR8ADonation = 0;
            IR8ACPF = 0;
            IR8AInsurance = 0;
            IR8AMBF = 0;
            A8BSecANotQuaExemESOPAftAmt = 0;
            A8BSecANotQuaExemESOPBefAmt = 0;
            A8BSecAGainESOPAftAmt = 0;
            A8BSecAGainESOPBefAmt = 0;
            A8BSecBQuaExemESOPAftAmt = 0;
            A8BSecBQuaExemESOPBefAmt = 0;
            A8BSecBNotQuaExemESOPAftAmt = 0;
            A8BSecBNotQuaExemESOPBefAmt = 0;
            A8BSecBGainESOPAftAmt = 0;
            A8BSecBGainESOPBefAmt = 0;
            A8BSecCQuaExemESOPAftAmt = 0;
            A8BSecCQuaExemESOPBefAmt = 0;
            A8BSecCNotQuaExemESOPAftAmt = 0;
            A8BSecCNotQuaExemESOPBefAmt = 0;
            A8BSecCGainESOPAftAmt = 0;
            A8BSecCGainESOPBefAmt = 0;
            A8BSecDQuaExemESOPAftAmt = 0;
            A8BSecDQuaExemESOPBefAmt = 0;
            A8BSecDNotQuaExemESOPAftAmt = 0;
            A8BSecDNotQuaExemESOPBefAmt = 0;
            A8BSecDGainESOPAftAmt = 0;
            A8BSecDGainESOPBefAmt = 0;
            A8BTotalNotQuaExemESOPAftAmt = 0;
            A8BTotalNotQuaExemESOPBefAmt = 0;
            A8BTotalGainESOPAftAmt = 0;
            A8BTotalGainESOPBefAmt = 0;
        }

        /// <summary>
        /// MemberwiseClone shares the list, so it is copied here so the copy's PersonList can
        /// change on its own; all other members are value types or strings.
        /// </summary>
        public IRASFile DeepCopy()
        {
            IRASFile irasObj = (IRASFile)this.MemberwiseClone();
            irasObj.PersonList = new List<string>(irasObj.PersonList);

            return irasObj;
        }
    }
}
