// Stand-in for Xamarin.Forms.Platform.Android's renderers: each pairs a Forms element with an Android view.
using System;
using Android.Content;
using Android.Widget;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }

        void SetElement(VisualElement element);
    }

    /// <summary>
    /// A plain class here, while in Xamarin.Forms a renderer is itself an Android view group that
    /// holds the native control.
    /// </summary>
    public abstract class VisualElementRenderer<TElement> : IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context)
        {
            Context = context;
        }

        protected Context Context { get; }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        public void SetElement(TElement element)
        {
            var old = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected abstract TNativeView CreateNativeControl();

        /// <summary>
        /// Only stores the view, whereas Xamarin.Forms also adds the control to the renderer as its
        /// child view.
        /// </summary>
        protected void SetNativeControl(TNativeView control) => Control = control;

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (Control == null && e.NewElement != null)
            {
                SetNativeControl(CreateNativeControl());
            }
        }
    }

    public class EntryRenderer : ViewRenderer<Entry, EditText>
    {
        public EntryRenderer(Context context) : base(context)
        {
        }

        protected override EditText CreateNativeControl() => new EditText(Context);
    }

    public class DatePickerRenderer : ViewRenderer<DatePicker, EditText>
    {
        public DatePickerRenderer(Context context) : base(context)
        {
        }

        protected override EditText CreateNativeControl() => new EditText(Context);
    }
}
