using System;
using System.Collections.Generic;
using Engine;
using UnityEngine;

/// <summary>
/// Placeholder page: Rows is never filled, so it draws no elements of its own.
/// </summary>
public class AdminExperimentsPage : AdminPage
{
    /// <summary>
    /// Experiments Page Title
    /// </summary>
    private const String EXPERIMENTS_TITLE = "Experiments";

    /// <summary>
    /// A collection of row based element collection to render the page
    /// </summary>
    List<List<AdminElement>> Rows;

    public AdminExperimentsPage(AdminController controller)
        : base(controller)
    {
        Rows = new List<List<AdminElement>>();
    }

    /// <summary>
    /// Title Getter
    /// </summary>
    /// <returns>Return static title</returns>
    protected override String GetTitle() { return EXPERIMENTS_TITLE; }

    /// <summary>
    /// Draw page elements into view
    /// </summary>
    protected override void Draw()
    {
        DrawElements(Rows);
    }
}
