/*
 * Holds a scene name and a block flag behind plain getters and setters, with no checks on either
 * value.
 */
using UnityEngine;

public class LevelClass
{
    private string numeScena;
    private bool block;

    public void setNumeScena(string val)
    {
        numeScena = val;
    }

    public string getNumeScena()
    {
        return numeScena;
    }

    public void setBlock(bool val)
    {
        block = val;
    }

    public bool getBlock()
    {
        return block;
    }
}
