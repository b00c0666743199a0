/*
 * Reads collision effects from the child elements of an XML node and applies them when two
 * entities collide. Numeric rewards go to the score, time, objective and goal managers, and the
 * flags are delivered as messages to the source and target objects. ProssesNodeList builds one
 * config per child node of a list element, whatever that child's name.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

class CollisionConfig : XmlHelper
{
    public bool KillSource = false;
    public bool DestroySource = false;
    public bool Kill = false;
    public bool Destroy = false;
    public bool LevelComplete = false;
    public bool DeflectSource = false;

    public int SuperSource = 0;

    public int Score = 0;
    public int TimeMod = 0;
    public int Objective = 0;
    public int Goal = 0;

    public CollisionConfig() {}
    public CollisionConfig(XmlNode n)
    {
        ProcessNodes(n);
    }

    public static ArrayList ProssesNodeList(XmlNode n)
    {
        ArrayList a = new ArrayList();

        if (n == null) {
            return a;
        }

        if (n.HasChildNodes)
        {
            foreach (XmlNode ChildNode in n.ChildNodes)
            {
                a.Add(new CollisionConfig(ChildNode));
            }
        }

        return a;
    }

    /// <summary>
    /// Called once per child by ProcessNodes; the name and text must be stored before BoolVal or
    /// IntVal run, since they parse nodeInnerText. A repeated element overwrites the earlier value.
    /// </summary>
    public override void ProcessNode(XmlNode n)
    {
        nodeName = n.Name;
        nodeInnerText = n.InnerText;

        if (nodeName == "KillSource") {
            KillSource = BoolVal();
        }

        if (nodeName == "DestroySource") {
            DestroySource = BoolVal();
        }

        if (nodeName == "Kill") {
            Kill = BoolVal();
        }

        if (nodeName == "Destroy") {
            Destroy = BoolVal();
        }

        if (nodeName == "LevelComplete") {
            LevelComplete = BoolVal();
        }

        if (nodeName == "DeflectSource") {
            DeflectSource = BoolVal();
        }

        if (nodeName == "SuperSource") {
            SuperSource = IntVal();
        }

        if (nodeName == "Score") {
            Score = IntVal();
        }

        // The XML element is named Time but fills TimeMod.
        if (nodeName == "Time") {
            TimeMod = IntVal();
        }

        if (nodeName == "Goal") {
            Goal = IntVal();
        }

        if (nodeName == "Objective") {
            Objective = IntVal();
        }
    }

    /// <summary>
    /// Effects run in a fixed order: score, time, objective and goal, then deflect, kill and
    /// destroy on the source, then kill and destroy on the target. Score 10 with TimeMod 5 shows
    /// "10" and "5 sec" at the target and adds both. When Score, TimeMod or Objective is nonzero
    /// the target must not be null, since its position is read.
    /// </summary>
    public void DoCollisionOnEntity(GameObject source, GameObject target)
    {
        if (Score != 0)
        {
            ScoreManager.ShowPowerUpText(Score.ToString(), target.transform.position);
            ScoreManager.AddScore(Score);
        }
        if (TimeMod != 0)
        {
            ScoreManager.ShowPowerUpText(TimeMod.ToString() + " sec", target.transform.position);
            TimeManager.Add(TimeMod);
        }
        if (Objective != 0)
        {
            ScoreManager.ShowPowerUpText(Objective.ToString(), target.transform.position);
            ObjectiveManager.Add(Objective);
        }
        if (Goal != 0)
        {
            GoalManager.Add(Goal);
        }

        // DontRequireReceiver makes a missing handler a silent no-op instead of an error.
        if (DeflectSource && source != null) {
            source.SendMessage("ReverseOnSpot", null, SendMessageOptions.DontRequireReceiver);
        }
        if (KillSource && source != null)
        {
            source.SendMessage("Kill", null, SendMessageOptions.DontRequireReceiver);
        }
        if (DestroySource && source != null)
        {
            source.SendMessage("Destroy", null, SendMessageOptions.DontRequireReceiver);
        }

        if (Kill && target != null)
        {
            target.SendMessage("Kill", null, SendMessageOptions.DontRequireReceiver);
        }
        if (Destroy && target != null)
        {
            target.SendMessage("Destroy", null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
