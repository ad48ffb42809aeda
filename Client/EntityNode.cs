/*
 * Bundles one root entity with the data a schedule printout needs for it: a solution wrapper,
 * related entities, a time matrix of lesson block content and a lesson list, each kept in a field
 * behind a plain getter and setter with no checks.
 */
using System.Collections.Generic;
using CalnoVia.MINEREX4.ClientUI;
using CalnoVia.MINEREX.Model;
using System.Windows.Forms;
using TorsaRen.Extend;

class EntityNode<T> where T : IRootEntity
{
    VcSolution _Solution;
    T _Entity;
    /// <summary>
    /// Stays null until its setter runs; each setter stores the reference it is given.
    /// </summary>
    IList<IRootEntity> _RelatedEntities;
    VcTimeMatrix<LessonBlockContent> _TimeMatrix;
    IList<ViewLesson> _Lessons;

    public VcSolution GetSolution() { return _Solution; }
    public void SetSolution(VcSolution solution) { _Solution = solution; }

    public T GetEntity() { return _Entity; }
    public void SetEntity(T entity) { _Entity = entity; }

    public IList<IRootEntity> GetRelatedEntities() { return _RelatedEntities; }
    public void SetRelatedEntities(IList<IRootEntity> relatedEntities) { _RelatedEntities = relatedEntities; }

    public VcTimeMatrix<LessonBlockContent> GetTimeMatrix() { return _TimeMatrix; }
    public void SetTimeMatrix(VcTimeMatrix<LessonBlockContent> timeMatrix) { _TimeMatrix = timeMatrix; }

    public IList<ViewLesson> GetLessons() { return _Lessons; }
    public void SetLessons(IList<ViewLesson> lessons) { _Lessons = lessons; }
}
