/*
 * Holds reward amounts read from XML and applies them through the score, objective and time
 * managers. Each amount has a flat value and a multiplier that is scaled by the caller's factor;
 * zero values are skipped.
 */
using UnityEngine;
using System.Xml;

class TriggerConfig : XmlHelper
{
    public int Score = 0;
    public int Objective = 0;
    public int Time = 0;
    public int Health = 0;

    public int ScoreMultiplier = 0;
    public int ObjectiveMultiplier = 0;
    public int TimeMultiplier = 0;
    public int HealthMultiplier = 0;

    public TriggerConfig() { }
    public TriggerConfig(XmlNode n)
    {
        ProcessNodes(n);
    }

    public override void ProcessNode(XmlNode n)
    {
        nodeName = n.Name;
        nodeInnerText = n.InnerText;

        if (nodeName == "Score")
        {
            Score = IntVal();
        }

        if (nodeName == "Objective")
        {
            Objective = IntVal();
        }

        if (nodeName == "Time")
        {
            Time = IntVal();
        }

        if (nodeName == "Health")
        {
            Health = IntVal();
        }

        if (nodeName == "ScoreMultiplier")
        {
            ScoreMultiplier = IntVal();
        }

        if (nodeName == "ObjectiveMultiplier")
        {
            ObjectiveMultiplier = IntVal();
        }

        if (nodeName == "TimeMultiplier")
        {
            TimeMultiplier = IntVal();
        }

        if (nodeName == "HealthMultiplier")
        {
            HealthMultiplier = IntVal();
        }
    }

    /// <summary>
    /// Only score changes show floating text. With Score 5, ScoreMultiplier 2 and multiplier 3, it
    /// shows "5" and "6" and adds 11 in total; objective and time are added silently.
    /// </summary>
    public void DoTrigger(int multiplier, Vector3 thisPosition)
    {
        if (Score != 0)
        {
            ScoreManager.ShowPowerUpText(Score.ToString(), thisPosition);
            ScoreManager.AddScore(Score);
        }
        if (Objective != 0)
        {
            ObjectiveManager.Add(Objective);
        }
        if (ScoreMultiplier != 0)
        {
            ScoreManager.ShowPowerUpText((multiplier * ScoreMultiplier).ToString(), thisPosition);
            ScoreManager.AddScore(multiplier * ScoreMultiplier);
        }
        if (ObjectiveMultiplier != 0)
        {
            ObjectiveManager.Add(multiplier * ObjectiveMultiplier);
        }

        if (this.Time != 0)
        {
            TimeManager.Add(Time);
        }
        if (TimeMultiplier != 0)
        {
            TimeManager.Add(multiplier * TimeMultiplier);
        }
    }

    /// <summary>
    /// The second factor scales only the multiplied score term; flat amounts and the objective and
    /// time terms ignore it.
    /// </summary>
    public void DoTrigger(int multiplier, int secondMulitplier, Vector3 thisPosition)
    {
        if (Score != 0)
        {
            ScoreManager.ShowPowerUpText(Score.ToString(), thisPosition);
            ScoreManager.AddScore(Score);
        }
        if (Objective != 0)
        {
            ObjectiveManager.Add(Objective);
        }
        if (ScoreMultiplier != 0)
        {
            string val = (multiplier * ScoreMultiplier).ToString();
            // The label gains " xN" only above 1: multiplier 3, ScoreMultiplier 2 and
            // secondMulitplier 4 show "6 x4" and add 24, while a second factor of 0 shows "6" but
            // adds nothing.
            if (secondMulitplier > 1)
            {
                val = val + " x" + secondMulitplier;
            }

            ScoreManager.ShowPowerUpText(val, thisPosition);
            ScoreManager.AddScore((multiplier * ScoreMultiplier) * secondMulitplier);
        }
        if (ObjectiveMultiplier != 0)
        {
            ObjectiveManager.Add(multiplier * ObjectiveMultiplier);
        }

        if (this.Time != 0)
        {
            TimeManager.Add(Time);
        }
        if (TimeMultiplier != 0)
        {
            TimeManager.Add(multiplier * TimeMultiplier);
        }
    }
}
