/*
 * Builds a real container with MediatR and AddFluentValidation over this test assembly. Sending a
 * request then runs every validator for its type before the handler. Failures from all matching
 * validators are gathered into one ValidationException. Requests with and without a response type
 * are both checked. Handler appends each request that reaches it to the shared _handled list, so
 * an empty list proves that validation stopped the call.
 */
using FluentValidation;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace TestMaker.Framework.Tests;

public class ValidationBehaviorTests
{
    public record AddBook(string Title) : IRequest<string>;

    public record Rename(string Name) : IRequest;

    public class TitleRequired : AbstractValidator<AddBook>
    {
        public TitleRequired()
        {
            RuleFor(x => x.Title).NotEmpty().WithMessage("Title is required");
        }
    }

    /// <summary>
    /// A second validator for AddBook; both it and TitleRequired apply to the same request.
    /// </summary>
    public class TitleLength : AbstractValidator<AddBook>
    {
        public TitleLength()
        {
            RuleFor(x => x.Title).MinimumLength(2).WithMessage("Title is too short");
        }
    }

    public class NameRequired : AbstractValidator<Rename>
    {
        public NameRequired()
        {
            RuleFor(x => x.Name).NotEmpty();
        }
    }

    /// <summary>
    /// One class handles both request types, recording each request before answering.
    /// </summary>
    public class Handler : IRequestHandler<AddBook, string>, IRequestHandler<Rename>
    {
        private readonly List<object> _handled;

        public Handler(List<object> handled)
        {
            _handled = handled;
        }

        public Task<string> Handle(AddBook request, CancellationToken cancellationToken)
        {
            _handled.Add(request);
            return Task.FromResult($"Added {request.Title}");
        }

        public Task Handle(Rename request, CancellationToken cancellationToken)
        {
            _handled.Add(request);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets a fresh list and container.
    /// </summary>
    private readonly List<object> _handled = new();
    private readonly IMediator _mediator;

    public ValidationBehaviorTests()
    {
        var services = new ServiceCollection();
        services.AddSingleton(_handled);
        services.AddMediatR(cfg => cfg.RegisterServicesFromAssemblyContaining<ValidationBehaviorTests>());
        services.AddFluentValidation(new[] { typeof(ValidationBehaviorTests).Assembly });
        _mediator = services.BuildServiceProvider().GetRequiredService<IMediator>();
    }

    [Fact]
    public async Task Send_ValidRequest_ReachesHandler()
    {
        Assert.Equal("Added Dune", await _mediator.Send(new AddBook("Dune")));
        await _mediator.Send(new Rename("Emma"));

        // Records compare by value, so newly built requests equal the ones the handler stored.
        Assert.Equal(new object[] { new AddBook("Dune"), new Rename("Emma") }, _handled);
    }

    [Fact]
    public async Task Send_InvalidRequest_ThrowsEveryFailureOnce_BeforeHandler()
    {
        var exception = await Assert.ThrowsAsync<ValidationException>(() => _mediator.Send(new AddBook("")));
        // An empty title fails both NotEmpty and MinimumLength(2). The messages are sorted so the
        // check does not depend on validator order, and each appears once.
        Assert.Equal(new[] { "Title is required", "Title is too short" },
            exception.Errors.Select(e => e.ErrorMessage).Order());

        // Rename has no response type and is still validated before its handler.
        await Assert.ThrowsAsync<ValidationException>(() => _mediator.Send(new Rename("")));
        // Neither invalid request reached the handler.
        Assert.Empty(_handled);
    }
}
