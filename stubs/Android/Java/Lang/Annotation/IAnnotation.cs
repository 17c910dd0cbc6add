// Stand-in for Java.Lang.Annotation: UpdateService.cs imports the namespace and calls nothing in it.
namespace Java.Lang.Annotation
{
    internal interface IAnnotation
    {
    }
}
